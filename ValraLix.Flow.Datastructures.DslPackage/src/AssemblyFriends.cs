using System.Runtime.CompilerServices;

// The host program that runs the package's document actions and commands outside Visual Studio, and
// the package tests, use the package's own classes, which are internal to it.
[assembly: InternalsVisibleTo("FlowHost")]
[assembly: InternalsVisibleTo("Packages.Tests")]
