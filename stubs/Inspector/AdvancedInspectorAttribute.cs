// Stand-in for the inspector attributes: read only by the editor, which is not part of this project.
namespace Inspector
{
    using System;

    /// <summary>
    /// Draws the class with the advanced inspector.
    /// </summary>
    public class AdvancedInspectorAttribute : Attribute
    {
    }
}
