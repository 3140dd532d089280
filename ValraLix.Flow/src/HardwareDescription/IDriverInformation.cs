/*
 * Declares a COM-visible interface describing a driver package: where its info and package files
 * are, its name, version and vendor, a message for the user, and import and validity flags.
 */
using System.Runtime.InteropServices;

namespace ValraLix.Flow.HardwareDescription
{
    [ComVisible(true)]
    [Guid("0DFA75F5-154A-4660-AE67-281B24DBFB40")]
    public interface IDriverInformation
    {
        string DriverInfoFileLocation { get; set; }
        string DriverPackageFileLocation { get; set; }
        string Name { get; set; }
        string Version { get; set; }
        string VendorName { get; set; }
        string UserMessage { get; set; }
        bool CanImport { get; set; }
        bool IsValid { get; set; }
    }
}
