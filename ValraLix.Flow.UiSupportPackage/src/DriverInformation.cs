/*
 * Holds driver details as plain auto-properties that satisfy IDriverInformation; nothing here
 * validates or links the values, so IsValid and CanImport are whatever callers set.
 */
using System;
using System.Windows;
using ValraLix.Flow.HardwareDescription;
using EnvDTE;

namespace ValraLix.Flow.UiSupportPackage
{
    internal class DriverInformation : IDriverInformation
    {
        public string DriverInfoFileLocation { get; set; }
        public string DriverPackageFileLocation { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string VendorName { get; set; }
        public string UserMessage { get; set; }
        public bool CanImport { get; set; }
        public bool IsValid { get; set; }
    }
}
