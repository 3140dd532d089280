namespace ValraLix.Flow.HardwareDescription.DataService
{
    /// <summary>
    /// Service type of the hardware description data service; the service implements it beside
    /// <see cref="IHardwareDescriptionDataService"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("3F1C2B7E-6D4A-4E59-9A0B-7C8D9E0F1A21")]
    public interface SHardwareDescriptionDataService
    {
    }
}
