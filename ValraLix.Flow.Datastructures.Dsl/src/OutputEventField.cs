namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// ClassDoc(OutputEventField)
	/// </summary>
	public partial class OutputEventField
	{
	}
}
