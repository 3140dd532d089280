namespace ValraLix.Flow.HardwareDescription
{
	#region Platform
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("d301bfae-0226-4dfa-98ef-3f555a3b9bc7")]
	/// <summary>
	/// ModelElement 'Platform'.
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.Platform.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.Platform.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Validation.ValidationState(global::Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[global::System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	
	[global::ValraLix.Dsl.UserRestrictions.RestrictElementMerge(2, "Output", true)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(4, "Name", global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(2, "ProductUrl", global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictElementMerge(4, "Variable", true)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictElementMerge(4, "Input", true)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictElementMerge(4, "Event", true)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictElementMerge(4, "Output", true)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(1, "UserDescription", global::ValraLix.Dsl.UserRestrictions.Restriction.Hidden)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(3, "UserDescription", global::ValraLix.Dsl.UserRestrictions.Restriction.Hidden)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(1, "AppName", global::ValraLix.Dsl.UserRestrictions.Restriction.Hidden)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(3, "AppName", global::ValraLix.Dsl.UserRestrictions.Restriction.Hidden)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(2, "Name", global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(2, "UserDescription", global::ValraLix.Dsl.UserRestrictions.Restriction.Hidden | global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(2, "VendorName", global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(2, "ProductName", global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(2, "Description", global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(2, "Version", global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(2, "VendorUrl", global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(4, "VendorUrl", global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictElementMerge(2, "Variable", true)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictElementMerge(2, "Event", true)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(4, "UserDescription", global::ValraLix.Dsl.UserRestrictions.Restriction.Hidden | global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(4, "FirmwareName", global::ValraLix.Dsl.UserRestrictions.Restriction.Hidden)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(4, "VendorName", global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(4, "ProductName", global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(4, "Description", global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(4, "Version", global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(2, "HeaderFile", global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(4, "ProductUrl", global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(4, "HeaderFile", global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictElementMerge(2, "Input", true)]
	public abstract class Platform : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region DomainClass Id
		
		/// <summary>
		/// Domain class Id for domain class Platform.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xd301bfae, 0x226, 0x4dfa, 0x98, 0xef, 0x3f, 0x55, 0x5a, 0x3b, 0x9b, 0xc7);
		
		#endregion
		#region Constructor, domain properties
		/// <summary>
		/// Domain Property Id for domain property 'Name'.
		/// 
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0x4ec0e7f0, 0xe6bf, 0x42cb, 0x9d, 0x94, 0x34, 0xbc, 0x24, 0xe8, 0x1c, 0x74);
		/// <summary>
		/// Domain Property Id for domain property 'VendorName'.
		/// 
		/// </summary>
		public static readonly global::System.Guid VendorNameDomainPropertyId = new global::System.Guid(0x80a44000, 0x9da, 0x4e8e, 0xae, 0xa2, 0x3a, 0x7c, 0xaf, 0x28, 0x61, 0x2c);
		/// <summary>
		/// Domain Property Id for domain property 'ProductName'.
		/// 
		/// </summary>
		public static readonly global::System.Guid ProductNameDomainPropertyId = new global::System.Guid(0x33b16d60, 0x74e0, 0x40b3, 0xb7, 0x4a, 0x11, 0x99, 0xfa, 0x29, 0x3c, 0x4d);
		/// <summary>
		/// Domain Property Id for domain property 'Description'.
		/// 
		/// </summary>
		public static readonly global::System.Guid DescriptionDomainPropertyId = new global::System.Guid(0x19b7c8bf, 0xc7df, 0x46b5, 0x9b, 0x80, 0xce, 0xfe, 0xa9, 0x2c, 0xd2, 0x34);
		/// <summary>
		/// Domain Property Id for domain property 'Version'.
		/// 
		/// </summary>
		public static readonly global::System.Guid VersionDomainPropertyId = new global::System.Guid(0x2b938508, 0x624e, 0x46a7, 0xa7, 0xf0, 0xc2, 0x5b, 0xc0, 0x3f, 0x86, 0x35);
		/// <summary>
		/// Domain Property Id for domain property 'VendorUrl'.
		/// 
		/// </summary>
		public static readonly global::System.Guid VendorUrlDomainPropertyId = new global::System.Guid(0x233f0f45, 0xc673, 0x4be8, 0xba, 0x02, 0x11, 0x4b, 0xa4, 0x10, 0x4c, 0x51);
		/// <summary>
		/// Domain Property Id for domain property 'ProductUrl'.
		/// 
		/// </summary>
		public static readonly global::System.Guid ProductUrlDomainPropertyId = new global::System.Guid(0x353c4961, 0x272b, 0x454d, 0xbc, 0x34, 0xc0, 0x0a, 0x2f, 0xbb, 0x47, 0xe5);
		/// <summary>
		/// Domain Property Id for domain property 'Guid'.
		/// 
		/// </summary>
		public static readonly global::System.Guid GuidDomainPropertyId = new global::System.Guid(0x81d9f631, 0x59c8, 0x43ea, 0x86, 0xe8, 0x6b, 0xa5, 0xa7, 0xe3, 0x6e, 0x74);
		/// <summary>
		/// Domain Property Id for domain property 'UserDescription'.
		/// 
		/// </summary>
		public static readonly global::System.Guid UserDescriptionDomainPropertyId = new global::System.Guid(0x0d53579a, 0x96d4, 0x4f00, 0x8e, 0x16, 0xf2, 0xa6, 0x04, 0xe2, 0x16, 0xd7);
		/// <summary>
		/// Domain Property Id for domain property 'HeaderFile'.
		/// 
		/// </summary>
		public static readonly global::System.Guid HeaderFileDomainPropertyId = new global::System.Guid(0xd81a9a35, 0x9714, 0x4a4f, 0xb0, 0x59, 0x46, 0xa1, 0x80, 0x1d, 0x2a, 0x7d);
		
		/// <summary>
		/// Storage for property 'Name'.
		/// </summary>
		private string namePropertyStorage = string.Empty;
		/// <summary>
		/// Storage for property 'VendorName'.
		/// </summary>
		private string vendorNamePropertyStorage = string.Empty;
		/// <summary>
		/// Storage for property 'ProductName'.
		/// </summary>
		private string productNamePropertyStorage = string.Empty;
		/// <summary>
		/// Storage for property 'Description'.
		/// </summary>
		private string descriptionPropertyStorage = string.Empty;
		/// <summary>
		/// Storage for property 'Version'.
		/// </summary>
		private string versionPropertyStorage = string.Empty;
		/// <summary>
		/// Storage for property 'VendorUrl'.
		/// </summary>
		private string vendorUrlPropertyStorage = string.Empty;
		/// <summary>
		/// Storage for property 'ProductUrl'.
		/// </summary>
		private string productUrlPropertyStorage = string.Empty;
		/// <summary>
		/// Storage for property 'Guid'.
		/// </summary>
		private global::System.Guid guidPropertyStorage;
		/// <summary>
		/// Storage for property 'UserDescription'.
		/// </summary>
		private string userDescriptionPropertyStorage = string.Empty;
		/// <summary>
		/// Storage for property 'HeaderFile'.
		/// </summary>
		private string headerFilePropertyStorage = string.Empty;
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name='partition'>Partition where instance is to be created.</param>
		/// <param name='propertyAssignments'>List of domain property id - value pairs.</param>
		#if !DSL_DEFAULT_CONSTRUCTORS
		public Platform(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, propertyAssignments)
		{
			Guid = global::System.Guid.NewGuid();
		}
		#endif
		
		/// <summary>
		/// Gets or sets the value of Name domain property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/Name.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/Name.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/Name.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.ElementNameAttribute]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("4ec0e7f0-e6bf-42cb-9d94-34bc24e81c74")]
		public string Name
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				NamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Domain Property Handler for domain property 'Name'.
		/// 
		/// </summary>
		internal sealed class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Platform, string>
		{
			private NamePropertyHandler()
				: 
					base()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return Platform.NameDomainPropertyId;
				}
			}
			public sealed override string GetValue(Platform element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.namePropertyStorage;
			}
			public sealed override void SetValue(Platform element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();
		}
		
		/// <summary>
		/// Gets or sets the value of VendorName domain property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/VendorName.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/VendorName.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/VendorName.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("80a44000-09da-4e8e-aea2-3a7caf28612c")]
		public string VendorName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return vendorNamePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				VendorNamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Domain Property Handler for domain property 'VendorName'.
		/// 
		/// </summary>
		internal sealed class VendorNamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Platform, string>
		{
			private VendorNamePropertyHandler()
				: 
					base()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return Platform.VendorNameDomainPropertyId;
				}
			}
			public sealed override string GetValue(Platform element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.vendorNamePropertyStorage;
			}
			public sealed override void SetValue(Platform element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.vendorNamePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			public static readonly VendorNamePropertyHandler Instance = new VendorNamePropertyHandler();
		}
		
		/// <summary>
		/// Gets or sets the value of ProductName domain property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/ProductName.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/ProductName.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/ProductName.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("33b16d60-74e0-40b3-b74a-1199fa293c4d")]
		public string ProductName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return productNamePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				ProductNamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Domain Property Handler for domain property 'ProductName'.
		/// 
		/// </summary>
		internal sealed class ProductNamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Platform, string>
		{
			private ProductNamePropertyHandler()
				: 
					base()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return Platform.ProductNameDomainPropertyId;
				}
			}
			public sealed override string GetValue(Platform element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.productNamePropertyStorage;
			}
			public sealed override void SetValue(Platform element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.productNamePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			public static readonly ProductNamePropertyHandler Instance = new ProductNamePropertyHandler();
		}
		
		/// <summary>
		/// Gets or sets the value of Description domain property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/Description.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/Description.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/Description.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("19b7c8bf-c7df-46b5-9b80-cefea92cd234")]
		public string Description
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return descriptionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DescriptionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Domain Property Handler for domain property 'Description'.
		/// 
		/// </summary>
		internal sealed class DescriptionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Platform, string>
		{
			private DescriptionPropertyHandler()
				: 
					base()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return Platform.DescriptionDomainPropertyId;
				}
			}
			public sealed override string GetValue(Platform element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.descriptionPropertyStorage;
			}
			public sealed override void SetValue(Platform element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.descriptionPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			public static readonly DescriptionPropertyHandler Instance = new DescriptionPropertyHandler();
		}
		
		/// <summary>
		/// Gets or sets the value of Version domain property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/Version.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/Version.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/Version.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("2b938508-624e-46a7-a7f0-c25bc03f8635")]
		public string Version
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return versionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				VersionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Domain Property Handler for domain property 'Version'.
		/// 
		/// </summary>
		internal sealed class VersionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Platform, string>
		{
			private VersionPropertyHandler()
				: 
					base()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return Platform.VersionDomainPropertyId;
				}
			}
			public sealed override string GetValue(Platform element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.versionPropertyStorage;
			}
			public sealed override void SetValue(Platform element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.versionPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			public static readonly VersionPropertyHandler Instance = new VersionPropertyHandler();
		}
		
		/// <summary>
		/// Gets or sets the value of VendorUrl domain property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/VendorUrl.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/VendorUrl.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/VendorUrl.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("233f0f45-c673-4be8-ba02-114ba4104c51")]
		public string VendorUrl
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return vendorUrlPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				VendorUrlPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Domain Property Handler for domain property 'VendorUrl'.
		/// 
		/// </summary>
		internal sealed class VendorUrlPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Platform, string>
		{
			private VendorUrlPropertyHandler()
				: 
					base()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return Platform.VendorUrlDomainPropertyId;
				}
			}
			public sealed override string GetValue(Platform element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.vendorUrlPropertyStorage;
			}
			public sealed override void SetValue(Platform element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.vendorUrlPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			public static readonly VendorUrlPropertyHandler Instance = new VendorUrlPropertyHandler();
		}
		
		/// <summary>
		/// Gets or sets the value of ProductUrl domain property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/ProductUrl.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/ProductUrl.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/ProductUrl.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("353c4961-272b-454d-bc34-c00a2fbb47e5")]
		public string ProductUrl
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return productUrlPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				ProductUrlPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Domain Property Handler for domain property 'ProductUrl'.
		/// 
		/// </summary>
		internal sealed class ProductUrlPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Platform, string>
		{
			private ProductUrlPropertyHandler()
				: 
					base()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return Platform.ProductUrlDomainPropertyId;
				}
			}
			public sealed override string GetValue(Platform element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.productUrlPropertyStorage;
			}
			public sealed override void SetValue(Platform element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.productUrlPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			public static readonly ProductUrlPropertyHandler Instance = new ProductUrlPropertyHandler();
		}
		
		/// <summary>
		/// Gets or sets the value of Guid domain property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/Guid.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/Guid.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/Guid.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("81d9f631-59c8-43ea-86e8-6ba5a7e36e74")]
		public global::System.Guid Guid
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return guidPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				GuidPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Domain Property Handler for domain property 'Guid'.
		/// 
		/// </summary>
		internal sealed class GuidPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Platform, global::System.Guid>
		{
			private GuidPropertyHandler()
				: 
					base()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return Platform.GuidDomainPropertyId;
				}
			}
			public sealed override global::System.Guid GetValue(Platform element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.guidPropertyStorage;
			}
			public sealed override void SetValue(Platform element, global::System.Guid newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::System.Guid oldValue=this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.guidPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			public static readonly GuidPropertyHandler Instance = new GuidPropertyHandler();
		}
		
		/// <summary>
		/// Gets or sets the value of UserDescription domain property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/UserDescription.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/UserDescription.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/UserDescription.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("0d53579a-96d4-4f00-8e16-f2a604e216d7")]
		public string UserDescription
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return userDescriptionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				UserDescriptionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Domain Property Handler for domain property 'UserDescription'.
		/// 
		/// </summary>
		internal sealed class UserDescriptionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Platform, string>
		{
			private UserDescriptionPropertyHandler()
				: 
					base()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return Platform.UserDescriptionDomainPropertyId;
				}
			}
			public sealed override string GetValue(Platform element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.userDescriptionPropertyStorage;
			}
			public sealed override void SetValue(Platform element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.userDescriptionPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			public static readonly UserDescriptionPropertyHandler Instance = new UserDescriptionPropertyHandler();
		}
		
		/// <summary>
		/// Gets or sets the value of HeaderFile domain property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/HeaderFile.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/HeaderFile.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.Platform/HeaderFile.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("d81a9a35-9714-4a4f-b059-46a1801d2a7d")]
		public string HeaderFile
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return headerFilePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				HeaderFilePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Domain Property Handler for domain property 'HeaderFile'.
		/// 
		/// </summary>
		internal sealed class HeaderFilePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Platform, string>
		{
			private HeaderFilePropertyHandler()
				: 
					base()
			{
			}
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return Platform.HeaderFileDomainPropertyId;
				}
			}
			public sealed override string GetValue(Platform element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.headerFilePropertyStorage;
			}
			public sealed override void SetValue(Platform element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.headerFilePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			public static readonly HeaderFilePropertyHandler Instance = new HeaderFilePropertyHandler();
		}
		
		#endregion
		#region Domain Roles
		/// <summary>
		/// Returns a typed collection of associated <see cref="global::ValraLix.Flow.HardwareDescription.Variable">Variable</see> instances via the
		/// <see cref="global::ValraLix.Flow.HardwareDescription.PlatformHasVariables">PlatformHasVariables relationship</see>.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Variable> Variables
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Variable>, global::ValraLix.Flow.HardwareDescription.Variable>(global::ValraLix.Flow.HardwareDescription.PlatformHasVariables.PlatformDomainRoleId);
			}
		}
		/// <summary>
		/// Returns a typed collection of associated <see cref="global::ValraLix.Flow.HardwareDescription.Input">Input</see> instances via the
		/// <see cref="global::ValraLix.Flow.HardwareDescription.PlatformHasInputs">PlatformHasInputs relationship</see>.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Input> Inputs
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Input>, global::ValraLix.Flow.HardwareDescription.Input>(global::ValraLix.Flow.HardwareDescription.PlatformHasInputs.PlatformDomainRoleId);
			}
		}
		/// <summary>
		/// Returns a typed collection of associated <see cref="global::ValraLix.Flow.HardwareDescription.Output">Output</see> instances via the
		/// <see cref="global::ValraLix.Flow.HardwareDescription.PlatformHasOutputs">PlatformHasOutputs relationship</see>.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Output> Outputs
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Output>, global::ValraLix.Flow.HardwareDescription.Output>(global::ValraLix.Flow.HardwareDescription.PlatformHasOutputs.PlatformDomainRoleId);
			}
		}
		/// <summary>
		/// Returns a typed collection of associated <see cref="global::ValraLix.Flow.HardwareDescription.Event">Event</see> instances via the
		/// <see cref="global::ValraLix.Flow.HardwareDescription.PlatformHasEvents">PlatformHasEvents relationship</see>.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Event> Events
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Event>, global::ValraLix.Flow.HardwareDescription.Event>(global::ValraLix.Flow.HardwareDescription.PlatformHasEvents.PlatformDomainRoleId);
			}
		}
		/// <summary>
		/// Returns a typed instance of associated <see cref="global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel">HardwareDescriptionModel</see> instance via the
		/// <see cref="global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasPlatforms">HardwareDescriptionModelHasPlatforms domain relationship</see>.
		/// </summary>
		public virtual global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel HardwareDescriptionModel
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasPlatforms.PlatformDomainRoleId) as global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModelHasPlatforms.PlatformDomainRoleId, value);
			}
		}
		#endregion
		#region Merging
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateNames(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			global::ValraLix.Dsl.ValidationHelper.CheckNameUniqueness<global::ValraLix.Flow.HardwareDescription.Variable>( context, Variables,"Platform.ValidateNames",(m => m.Name));
			global::ValraLix.Dsl.ValidationHelper.CheckNameUniqueness<global::ValraLix.Flow.HardwareDescription.Input>( context, Inputs,"Platform.ValidateNames",(m => m.Name));
			global::ValraLix.Dsl.ValidationHelper.CheckNameUniqueness<global::ValraLix.Flow.HardwareDescription.Output>( context, Outputs,"Platform.ValidateNames",(m => m.Name));
			global::ValraLix.Dsl.ValidationHelper.CheckNameUniqueness<global::ValraLix.Flow.HardwareDescription.Event>( context, Events,"Platform.ValidateNames",(m => m.Name));
		}
		
		private bool CanMergeVariable(global::Microsoft.VisualStudio.Modeling.ProtoElementBase element, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
		{
			if (!IsMergeingFromToolbox(prototype)) return false;
			return global::ValraLix.Dsl.UserRestrictions.UserRestrictionProvider.AllowMerge(this, "Variable");
		}
		
		private bool CanMergeInput(global::Microsoft.VisualStudio.Modeling.ProtoElementBase element, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
		{
			if (!IsMergeingFromToolbox(prototype)) return false;
			return global::ValraLix.Dsl.UserRestrictions.UserRestrictionProvider.AllowMerge(this, "Input");
		}
		
		private bool CanMergeEvent(global::Microsoft.VisualStudio.Modeling.ProtoElementBase element, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
		{
			if (!IsMergeingFromToolbox(prototype)) return false;
			return global::ValraLix.Dsl.UserRestrictions.UserRestrictionProvider.AllowMerge(this, "Event");
		}
		
		private bool CanMergeOutput(global::Microsoft.VisualStudio.Modeling.ProtoElementBase element, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
		{
			if (!IsMergeingFromToolbox(prototype)) return false;
			return global::ValraLix.Dsl.UserRestrictions.UserRestrictionProvider.AllowMerge(this, "Output");
		}
		
		private bool IsMergeingFromToolbox(global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
		{
			return global::Microsoft.VisualStudio.Modeling.CopyOriginContext.GetCopyOrigin(prototype) == "Toolbox";
		}
		/// <summary>
	  	/// Determine if the <paramref name="rootElement"/> and its nested children may merge into this element.  This
	  	/// method is called in the context of the element group being merged, so model and diagram elements can
	  	/// be traversed.
	  	/// </summary>
	  	/// <param name="rootElement">A root element. Determine that this element can merge.</param>
	  	/// <param name="elementGroupPrototype">The element group containing elements to be merged.</param>
	    /// <returns>The default return value is the result of calling the base implementation. Other return
	  	/// values will cancel the merge if none of the root elements can merge into this element.</returns>
    	protected override bool
			CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			if (elementGroupPrototype == null) throw new global::System.ArgumentNullException("elementGroupPrototype");
			
			if (rootElement != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo cls = Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				if (cls.IsDerivedFrom(ValraLix.Flow.HardwareDescription.Event.DomainClassId))
				{
					return CanMergeEvent(rootElement, elementGroupPrototype);
				}
			
				if (cls.IsDerivedFrom(ValraLix.Flow.HardwareDescription.Input.DomainClassId))
				{
					return CanMergeInput(rootElement, elementGroupPrototype);
				}
			
				if (cls.IsDerivedFrom(ValraLix.Flow.HardwareDescription.Output.DomainClassId))
				{
					return CanMergeOutput(rootElement, elementGroupPrototype);
				}
			
				if (cls.IsDerivedFrom(ValraLix.Flow.HardwareDescription.Variable.DomainClassId))
				{
					return CanMergeVariable(rootElement, elementGroupPrototype);
				}
			
			
				if (cls.IsDerivedFrom(global::ValraLix.Flow.HardwareDescription.Comment.DomainClassId))	{
					return true;
				}
			}
			return base.CanMerge (rootElement, elementGroupPrototype);
		}
		
	   /// <summary>
	   /// Return the model element that this element should be merged into. This method is
	   /// called once on the element's prototype with the <paramref name="elementGroupPrototype"/>
	   /// parameter non-null, and then subsequently with <paramref name="elementGroup"/> non-null.
	   /// For any custom code, return the same model element every time.
	   /// </summary>
	   /// <param name="elementGroupPrototype">An <see cref="global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype"/>.</param>
	   /// <returns>The model element that this element should be merged into.</returns>
    protected override global::Microsoft.VisualStudio.Modeling.ModelElement
			ChooseMergeTarget(global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			if (elementGroupPrototype == null) throw new global::System.ArgumentNullException("elementGroupPrototype");
		
			if (elementGroupPrototype.RootProtoElements.Count > 0) // Merging from toolbox
			{
				// A comment can't merge into model, only into diagram.
				global::Microsoft.VisualStudio.Modeling.ProtoElementBase p = elementGroupPrototype.RootProtoElements[0];
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo cls = Partition.DomainDataDirectory.GetDomainClass(p.DomainClassId);
		
				if (cls.IsDerivedFrom(global::ValraLix.Flow.HardwareDescription.Comment.DomainClassId))
				{
					global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel model = this.HardwareDescriptionModel;
					if (model == null) throw new global::System.InvalidOperationException("Null encountered while traversing path 'HardwareDescriptionModelHasPlatforms.HardwareDescriptionModel/!HardwareDescriptionModel'.");
					return model;
				}
			}
			return this;
		}
		
		/// <summary>
		/// Return the model element that this element should be merged into. This method is
		/// called once on the element's prototype with the <paramref name="elementGroupPrototype"/>
		/// parameter non-null, and then subsequently with <paramref name="elementGroup"/> non-null.
		/// For any custom code, return the same model element every time.
		/// </summary>
		/// <param name="elementGroup">An <see cref="global::Microsoft.VisualStudio.Modeling.ElementGroup"/>.</param>
		/// <returns>The model element that this element should be merged into.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement
		ChooseMergeTarget(global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			if (elementGroup == null) throw new global::System.ArgumentNullException("elementGroup");

			if (elementGroup.RootElements.Count > 0)
			{
				// A comment can't merge into model, only into diagram.
				global::Microsoft.VisualStudio.Modeling.ModelElement e = elementGroup.RootElements[0];
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo cls = e.GetDomainClass();

				if (cls.IsDerivedFrom(global::ValraLix.Flow.HardwareDescription.Comment.DomainClassId))
				{
					global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel model = this.HardwareDescriptionModel;
					if (model == null) throw new global::System.InvalidOperationException("Null encountered while traversing path 'HardwareDescriptionModelHasPlatforms.HardwareDescriptionModel/!HardwareDescriptionModel'.");
					return model;
				}
			}
			return this;
		}
	
		/// <summary>
		/// Setup relationships to other elements according to this element's connections in the diagram
		/// that originally contained this element.
		/// </summary>
		/// <param name="sourceElement">The source the group was dragged from, or where a copy and paste occurred.</param>
		/// <param name="elementGroup">The elements to be merged.</param>
		protected override void
		MergeRelate(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			if (sourceElement == null) throw new global::System.ArgumentNullException("sourceElement");
		
		        ValraLix.Flow.HardwareDescription.Event e = sourceElement as ValraLix.Flow.HardwareDescription.Event;
			if (e != null)
			{
				Events.Add (e);
			}
		    else		{
			 		      	ValraLix.Flow.HardwareDescription.Input i = sourceElement as ValraLix.Flow.HardwareDescription.Input;
			if (i != null)
			{
				Inputs.Add (i);
			}
		    else		{
			 		      	ValraLix.Flow.HardwareDescription.Output o = sourceElement as ValraLix.Flow.HardwareDescription.Output;
			if (o != null)
			{
				Outputs.Add (o);
			}
		    else		{
			 		      	ValraLix.Flow.HardwareDescription.Variable va = sourceElement as ValraLix.Flow.HardwareDescription.Variable;
			if (va != null)
			{
				Variables.Add (va);
			}
		    else		{
		    	
			global::ValraLix.Flow.HardwareDescription.Comment n = sourceElement as global::ValraLix.Flow.HardwareDescription.Comment;
			if (n  != null)
			{
				// this is the case where a comment is dropped on the diagram, merging into a narrower scope picked by ChooseMergeTarget
		    	return;
			}
            if ((sourceElement is Microsoft.VisualStudio.Modeling.ExtensionElement) && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
            {
                // this is the case where a custom merge was done in a previous step
                return;
            }
		      	base.MergeRelate(sourceElement, elementGroup);
		      }}}}
		}

		/// <summary>
		/// Disconnect this source element from being related to anything else during the merge operation. This method will
		/// be invoked while processing a toolbox operation or a paste of a set of elements. It will not be called when processing
		/// a copy and paste of a single element.
		/// 
		/// This method is dual to MergeRelate. MergeRelate is called
		/// on each element created from paste or merge. It wires up relationships within the set of elements that were in
		/// the copy set.
		///
		/// MergeDisconnect removes these existing relationships since some elements in the copy set may relate to
		/// elements not in the copy set. For instance, if an element in the copy set related to an existing element in the model,
		/// after merge, fix up will try to restore the element's relationship to that model element.
		/// </summary>
		/// <param name="sourceElement">An element that was used as a source for the copy</param>
		protected override void MergeDisconnect(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			if (sourceElement == null) throw new global::System.ArgumentNullException("sourceElement");
	
		        ValraLix.Flow.HardwareDescription.Event e = sourceElement as ValraLix.Flow.HardwareDescription.Event;
			if (e != null)
			{
			foreach(ValraLix.Flow.HardwareDescription.PlatformHasEvents c in ValraLix.Flow.HardwareDescription.PlatformHasEvents.GetLinks(this, e))
			{
		              global::Microsoft.VisualStudio.Modeling.ElementLink link = c;
			link.Delete(global::ValraLix.Flow.HardwareDescription.PlatformHasEvents.PlatformDomainRoleId, global::ValraLix.Flow.HardwareDescription.PlatformHasEvents.EventDomainRoleId);
			}
			}
		    else		{
				        ValraLix.Flow.HardwareDescription.Input i = sourceElement as ValraLix.Flow.HardwareDescription.Input;
			if (i != null)
			{
			foreach(ValraLix.Flow.HardwareDescription.PlatformHasInputs  c in ValraLix.Flow.HardwareDescription.PlatformHasInputs.GetLinks(this, i))
			{
		              global::Microsoft.VisualStudio.Modeling.ElementLink link = c;
			link.Delete(global::ValraLix.Flow.HardwareDescription.PlatformHasInputs.PlatformDomainRoleId, global::ValraLix.Flow.HardwareDescription.PlatformHasInputs.InputDomainRoleId);
			}
			}
		    else		{
				        ValraLix.Flow.HardwareDescription.Output o = sourceElement as ValraLix.Flow.HardwareDescription.Output;
			if (o != null)
			{
			foreach(ValraLix.Flow.HardwareDescription.PlatformHasOutputs  c in ValraLix.Flow.HardwareDescription.PlatformHasOutputs.GetLinks(this, o))
			{
		              global::Microsoft.VisualStudio.Modeling.ElementLink link = c;
			link.Delete(global::ValraLix.Flow.HardwareDescription.PlatformHasOutputs.PlatformDomainRoleId, global::ValraLix.Flow.HardwareDescription.PlatformHasOutputs.OutputDomainRoleId);
			}
			}
		    else		{
				        ValraLix.Flow.HardwareDescription.Variable va = sourceElement as ValraLix.Flow.HardwareDescription.Variable;
			if (va != null)
			{
			foreach(ValraLix.Flow.HardwareDescription.PlatformHasVariables  c in ValraLix.Flow.HardwareDescription.PlatformHasVariables.GetLinks(this, va))
			{
		              global::Microsoft.VisualStudio.Modeling.ElementLink link = c;
			link.Delete(global::ValraLix.Flow.HardwareDescription.PlatformHasVariables.PlatformDomainRoleId, global::ValraLix.Flow.HardwareDescription.PlatformHasVariables.VariableDomainRoleId);
			}
			}
		    else		{
			
			        
			global::ValraLix.Flow.HardwareDescription.Comment n = sourceElement as global::ValraLix.Flow.HardwareDescription.Comment;
			if (n != null)
			{
				// Diagram elements don't take part in copy/paste nor merge logic
				return;
			}
	      base.MergeDisconnect(sourceElement);
	      }}}}
		}
		#endregion
	}
	#endregion
}
