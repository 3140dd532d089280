// Stand-in for the Modeling SDK (DSL Tools runtime): namespaces the project's files only name in using directives.
namespace Microsoft.VisualStudio.Modeling.Diagnostics
{
	internal static class NamespaceMarker { }
}

namespace Microsoft.VisualStudio.Modeling.Immutability
{
	internal static class NamespaceMarker { }
}
