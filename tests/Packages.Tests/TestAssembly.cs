using Xunit;

// The documents' views register with the shell's selection monitor, which is one for the process: the
// tests open their documents one after the other, as a user does in one Visual Studio.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
