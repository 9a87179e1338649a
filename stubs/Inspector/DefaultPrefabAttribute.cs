// Stand-in for the inspector attributes: read only by the editor, which is not part of this project.
namespace Inspector
{
    using System;

    /// <summary>
    /// The prefab that the field takes by default.
    /// </summary>
    public class DefaultPrefabAttribute : Attribute
    {
        public readonly string path;

        public DefaultPrefabAttribute(string path)
        {
            this.path = path;
        }
    }
}
