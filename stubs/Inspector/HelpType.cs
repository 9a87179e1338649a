// Stand-in for the inspector attributes: read only by the editor, which is not part of this project.
namespace Inspector
{
    /// <summary>
    /// The kind of a help box.
    /// </summary>
    public enum HelpType
    {
        Error
    }
}
