// Stand-in for the inspector attributes: read only by the editor, which is not part of this project.
namespace Inspector
{
    using System;

    /// <summary>
    /// Shows the member; with a condition, only while that method returns true.
    /// </summary>
    public class InspectAttribute : Attribute
    {
        public readonly string condition;

        public InspectAttribute(string condition = null)
        {
            this.condition = condition;
        }
    }
}
