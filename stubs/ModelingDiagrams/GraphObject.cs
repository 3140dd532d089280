// Stand-in for the Modeling SDK: routing and fixed-end codes of connectors.

namespace Microsoft.VisualStudio.Modeling.Diagrams.GraphObject
{
	/// <summary>How a connector's path is routed between its ends.</summary>
	public enum VGRoutingStyle
	{
		VGRouteNone = 0,
		VGRouteStraight = 1,
		VGRouteRightAngle = 2,
		VGRouteTreeNS = 3,
		VGRouteTreeEW = 4,
		VGRouteCenterToCenter = 5,
		/// <summary>Same as <see cref="VGRouteStraight"/> (the spelling some callers use).</summary>
		VGRS_Straight = VGRouteStraight,
	}

	/// <summary>Where a connector end is fixed on its shape.</summary>
	public enum VGFixedCode
	{
		NotFixed = 0,
		Caller = 1,
		Cell = 2,
	}
}
