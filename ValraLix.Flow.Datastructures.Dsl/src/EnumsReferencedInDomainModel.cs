namespace ValraLix.Flow.Datastructures
{
	#region Supporting data types

	#endregion // Supporting data types
}
