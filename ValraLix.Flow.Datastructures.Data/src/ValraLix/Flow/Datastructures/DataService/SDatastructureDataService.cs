namespace ValraLix.Flow.Datastructures.DataService
{
    /// <summary>
    /// Service type of the datastructures data service; the service implements it beside
    /// <see cref="IDatastructureDataService"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("6A2D4F8B-1C3E-4B5A-8D7F-0E9C1B2A3D41")]
    public interface SDatastructureDataService
    {
    }
}
