// Stand-in for the Unity engine (UnityEngine): an Animator that only keeps bools, triggers and a current state name.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The entry state is the first one Play'd ("Idle" if none). A trigger, or a bool set true, enters the state
    /// of that name; a bool set false leaves its state for the entry state. A trigger's state is a one-second clip.
    /// </summary>
    public class Animator : Behaviour
    {
        const float ClipLength = 1f;

        string entry;
        string state;
        float clipLeft;
        List<string> trueBools = new List<string>();

        string Current => state ?? entry ?? "Idle";

        public void Play(string stateName)
        {
            entry = entry ?? stateName;
            Enter(stateName, 0f);
        }

        public bool GetBool(string name) => trueBools.Contains(name);

        public void SetBool(string name, bool value)
        {
            trueBools.Remove(name);
            if (value)
            {
                trueBools.Add(name);
                Enter(name, 0f);
            }
            else if (Current == name) Enter(entry ?? "Idle", 0f);
        }

        public void SetTrigger(string name) => Enter(name, ClipLength);

        public void ResetTrigger(string name) { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(Current);

        void Enter(string stateName, float clip)
        {
            state = stateName;
            clipLeft = clip;
        }

        protected internal override void EngineFrame(float dt)
        {
            if (clipLeft <= 0f || !enabled) return;
            clipLeft -= dt;
            if (clipLeft <= 0f) state = entry ?? "Idle";
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string name;

        internal AnimatorStateInfo(string name) { this.name = name; }

        public bool IsName(string name) => name == this.name || name == "Base Layer." + this.name;
    }
}
