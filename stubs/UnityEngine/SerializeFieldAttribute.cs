// Stand-in for the Unity engine's SerializeField: not Unity; read only by the editor.
namespace UnityEngine
{
    using System;

    /// <summary>
    /// Shows a private field in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeFieldAttribute : Attribute
    {
    }
}
