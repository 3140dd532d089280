using System;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Handles the Import Driver command: shows the drivers that the import driver service offers
	/// and adds the chosen one's platforms and enableable relationships to the model.
	/// </summary>
	internal partial class ImportDriverCommandHandler
	{
		/// <summary>
		/// The entry an imported relationship end names: a field's own GUID when the end is an input
		/// or output field, Guid.Empty when the end is the whole shape (as the relationship builder
		/// stores links drawn on the diagram).
		/// </summary>
		private static Guid GetEntry(EnableableDomainClass x)
		{
			if (x is InputField || x is OutputField)
				return x.Guid;
			return Guid.Empty;
		}
	}
}
