// Stand-in for the Unity engine (UnityEngine.Events): events with persistent (scene-set) and runtime listeners.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState { Off = 0, EditorAndRuntime = 1, RuntimeOnly = 2 }

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
        public UnityEventCallState callState = UnityEventCallState.RuntimeOnly;

        internal void Invoke()
        {
            if (callState == UnityEventCallState.Off || target == null) return;
            int count = argument == null ? 0 : 1;
            var method = target.GetType().GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == count);
            try { method.Invoke(target, count == 0 ? null : new[] { argument }); }
            catch (System.Reflection.TargetInvocationException e) { throw e.InnerException; }
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        public int GetPersistentEventCount() => m_PersistentCalls.Count;

        public void SetPersistentListenerState(int index, UnityEventCallState state) => m_PersistentCalls[index].callState = state;

        internal void AddPersistentCall(Object target, string method, object argument) =>
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = method, argument = argument });

        protected void InvokePersistent()
        {
            foreach (var call in m_PersistentCalls.ToList()) call.Invoke();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void RemoveListener(UnityAction call) => calls.Remove(call);

        public void RemoveAllListeners() => calls.Clear();

        public void Invoke()
        {
            InvokePersistent();
            foreach (var call in calls.ToList()) call();
        }
    }
}
