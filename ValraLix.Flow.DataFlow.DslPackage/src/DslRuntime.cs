namespace ValraLix.Dsl.Runtime
{
	// The document view imports this namespace; none of the types it uses live here, so it holds no
	// types of its own.
}
