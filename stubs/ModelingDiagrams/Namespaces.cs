// Stand-in for the Modeling SDK: namespaces that the designers name only in using directives.
// Each holds one internal placeholder so that the namespace exists in this assembly.

namespace Microsoft.VisualStudio.Modeling.Diagrams.ExtensionEnablement
{
	internal static class DiagramsExtensionEnablementNamespace { }
}

namespace Microsoft.VisualStudio.Modeling.Diagrams.GeneralUtilities
{
	internal static class DiagramsGeneralUtilitiesNamespace { }
}

namespace Microsoft.VisualStudio.Modeling.Diagrams.Validation
{
	internal static class DiagramsValidationNamespace { }
}

namespace Microsoft.VisualStudio.Modeling.Zoom
{
	internal static class DiagramsZoomNamespace { }
}
