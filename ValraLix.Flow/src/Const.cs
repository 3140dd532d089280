namespace ValraLix.Flow
{
    /// <summary>
    /// File extensions of the Flow documents, with their leading dot, as the designer packages
    /// register them.
    /// </summary>
    public static class Const
    {
        public const string FileExtensionHardwareDescription = ".hardware";
        public const string FileExtensionHardwareInfo = ".hardwareinfo";
        public const string FileExtensionDriverDescription = ".driver";
        public const string FileExtensionDriverInfo = ".driverinfo";
        public const string FileExtensionDatastructures = ".datastruct";
        public const string FileExtensionDataFlow = ".dataflow";
        /// <summary>
        /// Appended to a model file's full name to give its diagram file.
        /// </summary>
        public const string FileExtensionDiagramAddition = ".diagram";
    }
}
