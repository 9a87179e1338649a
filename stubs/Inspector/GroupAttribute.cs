// Stand-in for the inspector attributes: read only by the editor, which is not part of this project.
namespace Inspector
{
    using System;

    /// <summary>
    /// Shows the member in the named group.
    /// </summary>
    public class GroupAttribute : Attribute
    {
        public readonly string name;

        public GroupAttribute(string name)
        {
            this.name = name;
        }
    }
}
