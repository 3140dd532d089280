using System;

namespace ValraLix.Flow.UiSupportPackage
{
    /// <summary>
    /// The string and Guid forms must stay equal; the string is for attributes, which need
    /// compile-time constants.
    /// </summary>
    internal static class UiSupportPackageConstants
    {
        /// <summary>
        /// UI Support Package GUID string.
        /// </summary>
        public const string guidVsPackagePkgString = "8751b8b2-e95b-4ddc-8d3f-b0c296b2571b";

        /// <summary>
        /// UI Support Package package GUID.
        /// </summary>
        public static readonly Guid guidVsPackagePkg = new Guid(guidVsPackagePkgString);
    }
}
