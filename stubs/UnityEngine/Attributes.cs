// Stand-in for Unity's script attributes: HideInInspector marks fields; nothing reads it here.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
