/*
 * COM-visible service contract with a fixed interface Guid that returns the whole datastructure
 * model for one Visual Studio project hierarchy.
 */
namespace ValraLix.Flow.Datastructures.DataService
{
    using System.Runtime.InteropServices;

    using Data;

    using Microsoft.VisualStudio.Shell.Interop;

    [ComVisible(true)]
    [Guid("F238F619-393F-4b2b-8126-521A29755414")]
    public interface IDatastructureDataService
    {
        DatastructureModelData GetAllDatastructures(IVsHierarchy projectHierarchy);
    }
}
