using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;


namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// HardwareDescription toolbox helper class.  Use this class if you would like to programatically populate the 
	/// HardwareDescription toolbox with items.  Alternatively, you can derive a custom class to populate a toolbox 
	/// you have created.
	/// </summary>
	public class HardwareDescriptionToolboxHelper : HardwareDescriptionToolboxHelperBase
	{
		/// <summary>
		/// Creates an instance of a toolbox helper for the HardwareDescription designer.
		/// </summary>
		/// <param name="serviceProvider">Service provider for reading resources, etc.</param>
		public HardwareDescriptionToolboxHelper(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
	}
}
