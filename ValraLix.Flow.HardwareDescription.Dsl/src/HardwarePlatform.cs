namespace ValraLix.Flow.HardwareDescription
{
	#region HardwarePlatform
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("752e2519-1046-4127-9c4b-d203055cb925")]
	/// <summary>
	/// ModelElement 'HardwarePlatform': the platform of a hardware description
	/// (.hardware/.hardwareinfo).
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.HardwarePlatform.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.HardwarePlatform.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {Name}, AppName = {appNamePropertyStorage})")]
	public class HardwarePlatform : global::ValraLix.Flow.HardwareDescription.Platform
	{
		#region DomainClass Id

		/// <summary>
		/// Domain class Id for domain class HardwarePlatform.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x752e2519, 0x1046, 0x4127, 0x9c, 0x4b, 0xd2, 0x03, 0x05, 0x5c, 0xb9, 0x25);

		#endregion
		#region Constructor, domain properties
		/// <summary>
		/// Domain Property Id for domain property 'AppName'.
		/// </summary>
		public static readonly global::System.Guid AppNameDomainPropertyId = new global::System.Guid(0xe8a45c15, 0xf9cf, 0x4398, 0x9c, 0xb2, 0x06, 0x8c, 0x8c, 0xbb, 0x94, 0xcc);

		/// <summary>
		/// Storage for property 'AppName'.
		/// </summary>
		private string appNamePropertyStorage = string.Empty;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name='store'>Store where new element is to be created.</param>
		/// <param name='propertyAssignments'>List of domain property id - value pairs.</param>
		public HardwarePlatform(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name='partition'>Partition where instance is to be created.</param>
		/// <param name='propertyAssignments'>List of domain property id - value pairs.</param>
		public HardwarePlatform(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Gets or sets the value of AppName domain property.
		/// The name of the application built for this hardware.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.HardwarePlatform/AppName.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.HardwareDescription.HardwarePlatform/AppName.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.HardwarePlatform/AppName.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("e8a45c15-f9cf-4398-9cb2-068c8cbb94cc")]
		public string AppName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return appNamePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				AppNamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Domain Property Handler for domain property 'AppName'.
		/// </summary>
		internal sealed class AppNamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<HardwarePlatform, string>
		{
			private AppNamePropertyHandler()
				: 
					base()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return HardwarePlatform.AppNameDomainPropertyId;
				}
			}
			public sealed override string GetValue(HardwarePlatform element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.appNamePropertyStorage;
			}
			public sealed override void SetValue(HardwarePlatform element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				// Assigning the same value raises no change events.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.appNamePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			public static readonly AppNamePropertyHandler Instance = new AppNamePropertyHandler();
		}
		#endregion
	}
	#endregion
}
