// Stand-in for the inspector attributes: read only by the editor, which is not part of this project.
namespace Inspector
{
    using System;

    /// <summary>
    /// A help box under the member.
    /// </summary>
    public class HelpAttribute : Attribute
    {
        public readonly string method;

        public readonly HelpType type;

        public readonly string message;

        /// <summary>
        /// Shows the help that the named method returns.
        /// </summary>
        public HelpAttribute(string method)
        {
            this.method = method;
        }

        /// <summary>
        /// A help box of that type and message.
        /// </summary>
        public HelpAttribute(HelpType type, string message)
        {
            this.type = type;
            this.message = message;
        }
    }
}
