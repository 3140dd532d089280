namespace ValraLix.Flow.HardwareDescription
{
	#region DriverPlatform
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("e6c8417f-b8e2-4b46-8d88-0d3a1cf8d672")]
	/// <summary>
	/// ModelElement 'DriverPlatform': the platform of a driver description (.driver/.driverinfo).
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.DriverPlatform.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.DriverPlatform.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {Name})")]
	public class DriverPlatform : global::ValraLix.Flow.HardwareDescription.Platform
	{
		#region DomainClass Id

		/// <summary>
		/// Domain class Id for domain class DriverPlatform.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xe6c8417f, 0xb8e2, 0x4b46, 0x8d, 0x88, 0x0d, 0x3a, 0x1c, 0xf8, 0xd6, 0x72);

		#endregion
		#region Constructor, domain properties
		/// <summary>
		/// Domain Property Id for domain property 'CompatibilityInfo'.
		/// </summary>
		public static readonly global::System.Guid CompatibilityInfoDomainPropertyId = new global::System.Guid(0x4ac0abd2, 0x6d45, 0x40e9, 0x97, 0x46, 0x5c, 0xef, 0xfe, 0x8d, 0xf4, 0xf9);

		/// <summary>
		/// Storage for property 'CompatibilityInfo'. Each driver platform starts with its own empty
		/// compatibility (no hardware, no relations), so readers never meet null on a new element.
		/// </summary>
		private global::ValraLix.Flow.HardwareDescription.DriverCompatibility compatibilityInfoPropertyStorage = new global::ValraLix.Flow.HardwareDescription.DriverCompatibility();

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name='store'>Store where new element is to be created.</param>
		/// <param name='propertyAssignments'>List of domain property id - value pairs.</param>
		public DriverPlatform(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name='partition'>Partition where instance is to be created.</param>
		/// <param name='propertyAssignments'>List of domain property id - value pairs.</param>
		public DriverPlatform(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Gets or sets the value of CompatibilityInfo domain property: the hardware platforms this
		/// driver fits and the enableable relations an import recreates. It is set by the
		/// driver tools, not in the property grid.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.DriverPlatform/CompatibilityInfo.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.HardwareDescription.DriverPlatform/CompatibilityInfo.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.DriverPlatform/CompatibilityInfo.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.Browsable(false)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("4ac0abd2-6d45-40e9-9746-5ceffe8df4f9")]
		public global::ValraLix.Flow.HardwareDescription.DriverCompatibility CompatibilityInfo
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return compatibilityInfoPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				CompatibilityInfoPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Domain Property Handler for domain property 'CompatibilityInfo'.
		/// </summary>
		internal sealed class CompatibilityInfoPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<DriverPlatform, global::ValraLix.Flow.HardwareDescription.DriverCompatibility>
		{
			private CompatibilityInfoPropertyHandler()
				: 
					base()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return DriverPlatform.CompatibilityInfoDomainPropertyId;
				}
			}
			public sealed override global::ValraLix.Flow.HardwareDescription.DriverCompatibility GetValue(DriverPlatform element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.compatibilityInfoPropertyStorage;
			}
			public sealed override void SetValue(DriverPlatform element, global::ValraLix.Flow.HardwareDescription.DriverCompatibility newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::ValraLix.Flow.HardwareDescription.DriverCompatibility oldValue = this.GetValue(element);
				// The value is an object, so only assigning another instance counts as a change;
				// editing the lists of the current instance raises no change events.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.compatibilityInfoPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			public static readonly CompatibilityInfoPropertyHandler Instance = new CompatibilityInfoPropertyHandler();
		}
		#endregion
	}
	#endregion
}
