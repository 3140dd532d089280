namespace ValraLix.Flow.HardwareDescription
{
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Validation;
	using ValraLix.Dsl.UserRestrictions;
using ValraLix.Flow.HardwareDescription.Data;
using System;

	/// <summary>
	/// DomainClass DataType.
	/// </summary>
	[global::System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	[RestrictedProperty(2, "Name", Restriction.NoUserUpdateableInstances)]
	[RestrictedProperty(4, "Name", Restriction.NoUserUpdateableInstances)]
	[RestrictedProperty(2, "CType", Restriction.NoUserUpdateableInstances)]
	[RestrictedProperty(4, "CType", Restriction.NoUserUpdateableInstances)]
	[RestrictedProperty(2, "DslType", Restriction.NoUserUpdateableInstances)]
	[RestrictedProperty(4, "DslType", Restriction.NoUserUpdateableInstances)]
	[DisplayNameResource("ValraLix.Flow.HardwareDescription.DataType.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.HardwareDescription.DataType.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[ValidationState(ValidationState.Enabled)]
[CLSCompliant(true)]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	[DomainObjectId("23dc3d6c-4e79-4e60-b3da-594e4bf826ba")]
	public partial class DataType : ModelElement , ValraLix.DslTools.IDynamicCanDelete
	{
		#region Constructor

		/// <summary>
		/// DomainClass DataType was defined by:
		/// DomainClass DataType
		/// </summary>
		/// <param name="store">Store in which this instance should be created.</param>
		/// <param name="propertyAssignments">List of domain properties qualified by domain name to be initialized.</param>
		public DataType(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition in which this instance should be created.</param>
		/// <param name="propertyAssignments">List of domain properties qualified by domain name to be initialized.</param>
		public DataType(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
	
		#endregion

		#region CanDelete

		/// <summary>
		/// Returns whether the current restriction mode allows deleting this instance.
		/// </summary>
		public bool CanDelete()
		{
			// As for Variable, deletion is allowed only in restriction modes 0, 1 and 3. Modes 2
			// and 4 also lock Name, CType and DslType for user editing through the class
			// attributes.
			int mode = UserRestrictionProvider.GetRestrictionMode(this.Store);
			return mode == 0 || mode == 1 || mode == 3;
		}

		#endregion

		#region DomainRole DataTypeContainer

		/// <summary>
		/// This runs from the menu and on open and save. Name is trimmed before the check, so a
		/// name made only of whitespace is reported as empty.
		/// </summary>
		[ValidationMethod(ValidationCategories.Menu | ValidationCategories.Open | ValidationCategories.Save)]
		private void ValidateName(ValidationContext context)
		{
			// Name starts as the empty string, but if it is assigned null, Trim throws here
			// instead of logging an error.
			if (Name.Trim() == "")
			{
				string errorMessage = "The name of a DataType must not be empty.";
				context.LogError(errorMessage, "DataType.ValidateName", this);
			}
		}
		/// <summary>
		/// Like the Name check, a C type made only of whitespace counts as empty. A null CType
		/// would throw at Trim.
		/// </summary>
		[ValidationMethod(ValidationCategories.Menu | ValidationCategories.Open | ValidationCategories.Save)]
		private void ValidateCType(ValidationContext context)
		{
			if (CType.Trim() == "")
			{
				string errorMessage = "The C Type of a DataType must not be empty.";
				context.LogError(errorMessage, "DataType.ValidateCType", this);
			}

		}

		/// <summary>
		/// Gets or sets the linked element for the target DataTypeContainer domain role.
		/// target DataTypeContainer.
		/// </summary>
		public virtual HardwareDescriptionModel HardwareDescriptionModel
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The owning model is found through the DataType role of
				// HardwareDescriptionModelHasDataTypes. It is null for a DataType that has not
				// been added to a model.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, HardwareDescriptionModelHasDataTypes.DataTypeDomainRoleId) as HardwareDescriptionModel;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Setting this property creates or replaces the containment link to the model.
				// This is the collection that Variable.ValidateType searches by Name.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, HardwareDescriptionModelHasDataTypes.DataTypeDomainRoleId, value);
			}
		}

		#endregion
	}

	#region DataTypeDomainModel

#pragma warning disable 0436

	public partial class DataType
	{
		#region Constructor, domain class Id

		/// <summary>
		/// DataType domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x23dc3d6c, 0x4e79, 0x4e60, 0xb3, 0xda, 0x59, 0x4e, 0x4b, 0xf8, 0x26, 0xba);
		#endregion


	}
#pragma warning restore 0436
	#endregion
	#region Name domain property code

	public partial class DataType
	{
		#region Name domain property Id

		/// <summary>
		/// Name domain property Id.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0x91e4f582, 0x0d6b, 0x4005, 0xbb, 0x76, 0xdc, 0x74, 0x19, 0xe4, 0x06, 0xed);

		#endregion
		#region Name domain property handler

		/// <summary>
		/// Name domain property handler.
		/// </summary>
		internal sealed class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<DataType, string>
		{

			#region Constructor

			/// <summary>
			/// Name domain property handler singleton constructor.
			/// </summary>
			private NamePropertyHandler()
			  : base()
			{
			}

			/// <summary>
			/// Name domain property handler singleton.
			/// </summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();

			#endregion

			#region DomainPropertyId

			/// <summary>
			/// Returns the domain property Id for the Name domain property.
			/// </summary>
			public override sealed global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return NameDomainPropertyId;
				}
			}

			#endregion

			#region GetValue

			/// <summary>
			/// Gets the value of the Name domain property.
			/// </summary>
			/// <param name="element">DataType instance.</param>
			/// <returns>Property value.</returns>
			public sealed override string GetValue(DataType element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.namePropertyStorage;
			}

			#endregion

			#region SetValue

			/// <summary>
			/// Sets the value of the Name domain property.
			/// </summary>
			/// <param name="element">DataType instance.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(DataType element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = GetValue(element);
				// Name is the ElementName, and Variable.ValidateType matches against it. Renaming
				// a DataType here does not update the Type values of Variables, which then fail
				// validation.
				if (newValue != oldValue) 
				{
					ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion
		}

		#endregion
		#region Name property

		/// <summary>
		/// Gets or sets the Name domain property value.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2231:OverloadOperatorEqualsOnOverloadingValueTypeEquals", Justification = "Generated code.")]		[DomainObjectId("91e4f582-0d6b-4005-bb76-dc7419e406ed")]
		[DescriptionResource("ValraLix.Flow.HardwareDescription.DataType/Name.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ValraLix.Flow.HardwareDescription.DataType/Name.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[ElementName]
		public string Name
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DataType.NamePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Storage for the Name domain property.
		/// </summary>
		private string namePropertyStorage = string.Empty;

		#endregion
	}
	#endregion

	#region CType domain property code

	public partial class DataType
	{
		#region CType domain property Id

		/// <summary>
		/// CType domain property Id.
		/// </summary>
		public static readonly global::System.Guid CTypeDomainPropertyId = new global::System.Guid(0x2203922b, 0x82bf, 0x440b, 0xbd, 0x84, 0xa7, 0x9f, 0x30, 0xca, 0x2d, 0x23);

		#endregion
		#region CType domain property handler

		/// <summary>
		/// CType domain property handler.
		/// </summary>
		internal sealed class CTypePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<DataType, string>
		{

			#region Constructor

			/// <summary>
			/// CType domain property handler singleton constructor.
			/// </summary>
			private CTypePropertyHandler()
			  : base()
			{
			}

			/// <summary>
			/// CType domain property handler singleton.
			/// </summary>
			public static readonly CTypePropertyHandler Instance = new CTypePropertyHandler();

			#endregion

			#region DomainPropertyId

			/// <summary>
			/// Returns the domain property Id for the CType domain property.
			/// </summary>
			public override sealed global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return CTypeDomainPropertyId;
				}
			}

			#endregion

			#region GetValue

			/// <summary>
			/// Gets the value of the CType domain property.
			/// </summary>
			/// <param name="element">DataType instance.</param>
			/// <returns>Property value.</returns>
			public sealed override string GetValue(DataType element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.cTypePropertyStorage;
			}

			#endregion

			#region SetValue

			/// <summary>
			/// Sets the value of the CType domain property.
			/// </summary>
			/// <param name="element">DataType instance.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(DataType element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = GetValue(element);
				if (newValue != oldValue) 
				{
					ValueChanging(element, oldValue, newValue);
					element.cTypePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion
		}

		#endregion
		#region CType property

		/// <summary>
		/// Gets or sets the CType domain property value.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2231:OverloadOperatorEqualsOnOverloadingValueTypeEquals", Justification = "Generated code.")]		[DescriptionResource("ValraLix.Flow.HardwareDescription.DataType/CType.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DomainObjectId("2203922b-82bf-440b-bd84-a79f30ca2d23")]
		[DisplayNameResource("ValraLix.Flow.HardwareDescription.DataType/CType.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		public string CType
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.cTypePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DataType.CTypePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Storage for the CType domain property.
		/// </summary>
		private string cTypePropertyStorage = string.Empty;

		#endregion
	}
	#endregion

	#region DslType domain property code

	public partial class DataType
	{
		#region DslType domain property Id

		/// <summary>
		/// DslType domain property Id.
		/// </summary>
		public static readonly global::System.Guid DslTypeDomainPropertyId = new global::System.Guid(0x4879a542, 0x6b9b, 0x4207, 0xbc, 0x36, 0xc4, 0xec, 0xbd, 0xf9, 0x00, 0x7e);

		#endregion
		#region DslType domain property handler

		/// <summary>
		/// DslType domain property handler.
		/// </summary>
		internal sealed class DslTypePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<DataType, DslDataType>
		{

			#region Constructor

			/// <summary>
			/// DslType domain property handler singleton constructor.
			/// </summary>
			private DslTypePropertyHandler()
			  : base()
			{
			}

			/// <summary>
			/// DslType domain property handler singleton.
			/// </summary>
			public static readonly DslTypePropertyHandler Instance = new DslTypePropertyHandler();

			#endregion

			#region DomainPropertyId

			/// <summary>
			/// Returns the domain property Id for the DslType domain property.
			/// </summary>
			public override sealed global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return DslTypeDomainPropertyId;
				}
			}

			#endregion

			#region GetValue

			/// <summary>
			/// Gets the value of the DslType domain property.
			/// </summary>
			/// <param name="element">DataType instance.</param>
			/// <returns>Property value.</returns>
			public sealed override DslDataType GetValue(DataType element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.dslTypePropertyStorage;
			}

			#endregion

			#region SetValue

			/// <summary>
			/// Sets the value of the DslType domain property.
			/// </summary>
			/// <param name="element">DataType instance.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(DataType element, DslDataType newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				DslDataType oldValue = GetValue(element);
				// DslDataType values are compared with !=. Events are raised only when that
				// comparison reports a difference.
				if (newValue != oldValue) 
				{
					ValueChanging(element, oldValue, newValue);
					element.dslTypePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion
		}

		#endregion
		#region DslType property

		/// <summary>
		/// Gets or sets the DslType domain property value.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2231:OverloadOperatorEqualsOnOverloadingValueTypeEquals", Justification = "Generated code.")]		[DomainObjectId("4879a542-6b9b-4207-bc36-c4ecbdf9007e")]
		[DescriptionResource("ValraLix.Flow.HardwareDescription.DataType/DslType.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ValraLix.Flow.HardwareDescription.DataType/DslType.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		public DslDataType DslType
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.dslTypePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DataType.DslTypePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Storage for the DslType domain property.
		/// </summary>
		private DslDataType dslTypePropertyStorage;

		#endregion
	}
	#endregion
}
