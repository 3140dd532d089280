// Stand-in for the Modeling SDK: the diagrams and shell parts of the stand-in are separate assemblies
// (as in the SDK) and reach the store's internals.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Microsoft.VisualStudio.Modeling.Sdk.Diagrams")]
[assembly: InternalsVisibleTo("Microsoft.VisualStudio.Modeling.Sdk.Shell")]
