/*
 * Defines gray as the background color constant for disabled shapes.
 */
using System.Drawing;
namespace ValraLix.Flow.HardwareDescription
{
    internal static class HardwareDescriptionConstants
    {
        public static readonly Color DISABLED_SHAPE_BACKGROUND_COLOR = Color.Gray;
    }
}
