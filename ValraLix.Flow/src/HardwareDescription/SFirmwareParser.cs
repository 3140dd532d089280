using System.Runtime.InteropServices;

namespace ValraLix.Flow.HardwareDescription
{
    /// <summary>
    /// Service type of the firmware parser; the service itself implements <see cref="IFirmwareParser"/>.
    /// </summary>
    [Guid("8C0A7A59-1E52-4E8B-9C53-3F1B2C4D5E61")]
    public class SFirmwareParser
    {
    }
}
