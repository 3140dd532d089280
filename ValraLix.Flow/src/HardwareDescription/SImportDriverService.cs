/*
 * Declares an empty class whose only content is a fixed Guid attribute.
 */
using System.Runtime.InteropServices;


namespace ValraLix.Flow.HardwareDescription
{
    [Guid("45E5ECA9-67AE-47dc-B125-9B40CAB7EA04")]
    public class SImportDriverService
    {
    }
}
