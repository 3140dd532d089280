/*
 * Adds a settable string array, stored as given without checks.
 */
namespace ValraLix.Flow.Datastructures
{
    public partial class DatastructureModel
    {
        private string[] dataTypes;

        public string[] DataTypes { get => dataTypes; set => dataTypes = value; }
    }
}
