using Microsoft.VisualStudio.Modeling.Diagrams;
using ValraLix.Flow.HardwareDescription;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// restriction mode
	/// </summary>
	public enum RestrictionMode
	{
		/// <summary>
		/// no restriction at all
		/// </summary>
		Original = 0x00,
		/// <summary>
		/// limit to hardware relevant information
		/// </summary>
		Hardware = 0x01,
		/// <summary>
		/// limit to hardware infoemation
		/// </summary>
		HardwareInfo = 0x02,
		/// <summary>
		/// limit to driver relevant information
		/// </summary>
		Driver = 0x03,
		/// <summary>
		/// limit to driver information
		/// </summary>
		DriverInfo = 0x04
	}
}
