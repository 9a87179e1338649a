// Stand-in for the inspector attributes: read only by the editor, which is not part of this project.
namespace Inspector
{
    using System;

    /// <summary>
    /// Shows the value as a slider from min to max.
    /// </summary>
    public class RangeValueAttribute : Attribute
    {
        public readonly float min, max;

        public RangeValueAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
