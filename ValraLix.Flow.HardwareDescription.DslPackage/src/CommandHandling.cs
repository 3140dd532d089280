namespace ValraLix.Dsl.CommandHandling
{
	// The command handlers of this package import this namespace; the handlers they share live in
	// ValraLix.DslTools, so it holds no types of its own.
}
