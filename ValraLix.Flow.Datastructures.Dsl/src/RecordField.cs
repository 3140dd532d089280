namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// ClassDoc(RecordField)
	/// </summary>
	public partial class RecordField
	{
    }
}
