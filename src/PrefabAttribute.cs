using System;

/// <summary>
/// Names the prefab a manager comes from; nothing reads it at run time.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class PrefabAttribute : Attribute
{
    public PrefabAttribute(string path, bool persistent)
    {
    }
}
