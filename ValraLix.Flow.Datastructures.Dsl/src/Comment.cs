namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// ClassDoc(Comment)
	/// </summary>
	public partial class Comment
	{
	}
}
