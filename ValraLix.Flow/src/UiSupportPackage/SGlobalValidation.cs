using System.Runtime.InteropServices;

namespace ValraLix.Flow.UiSupportPackage
{
    /// <summary>
    /// Service type of the global validation; the service implements it beside
    /// <see cref="IGlobalValidation"/>.
    /// </summary>
    [Guid("3B7C6E0D-2F4A-4C1B-8D9E-5A6F7B8C9D01")]
    [ComVisible(true)]
    public interface SGlobalValidation
    {
    }
}
