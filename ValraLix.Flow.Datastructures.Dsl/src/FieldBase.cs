/*
 * Extends the base element with a data type and a string length for a datastructure field. Type
 * and StringLength follow the base class pattern: private storage plus a nested singleton handler
 * that stores and notifies only when the value changes. GetRestriction tells the user-restrictions
 * framework whether StringLength is restricted, based on whether Type resolves to the string data
 * type in this element's store. ValidateType runs on save, open and menu validation and reports a
 * missing type, or one absent from the model's data type list, which it finds with the Linq
 * FirstOrDefault call.
 */
using System.Linq;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// DomainClass FieldBase.
	/// </summary>
	[System.CLSCompliant(true)]
	[global::ValraLix.Dsl.UserRestrictions.CustomRestrictedPropertyAttribute("StringLength")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("68db8b2c-5502-45bf-929c-6ff684a61d06")]
	
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.Datastructures.FieldBase.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.Datastructures.FieldBase.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Validation.ValidationState(global::Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	
	public abstract class FieldBase : global::ValraLix.Flow.Datastructures.BaseDomainClass, global::ValraLix.Dsl.UserRestrictions.ISupportsUserRestrictions
	{
		#region Constructor, domain class Id
		/// <summary>
		/// FieldBase domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x68db8b2c, 0x5502, 0x45bf, 0x92, 0x9c, 0x6f, 0xf6, 0x84, 0xa6, 0x1d, 0x06);

		/// <summary>
		/// Initializes a new instance of <see cref="FieldBase"/> for deserialization.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and values assigned by the constructor.</param>
		protected FieldBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion // Constructor, domain class Id

		#region RestrictedPropertyHolder implementation
		/// <summary />
		public global::ValraLix.Dsl.UserRestrictions.Restriction GetRestriction(string property)
		{
			// Only "StringLength", the property named in the class's CustomRestrictedProperty
			// attribute, can be restricted; any other name, including null, returns NoRestriction.
			if (property != "StringLength")
			{
				return global::ValraLix.Dsl.UserRestrictions.Restriction.NoRestriction;
			}
			else if (Type == null)
			{
				// With no Type set, StringLength is reported as Defined.
				return global::ValraLix.Dsl.UserRestrictions.Restriction.Defined;
			}
			else
			{
				ValraLix.Flow.DataTypes.DataTypeString dataType = Type;
				// AsDslType resolves the type string against this element's Store and returns a
				// DslDataType value.
				ValraLix.Flow.HardwareDescription.Data.DslDataType dataTypeAsDslType = dataType.AsDslType(this.Store);
				// A string type leaves StringLength unrestricted; every other resolved type yields
				// Defined.
				if(dataTypeAsDslType == ValraLix.Flow.HardwareDescription.Data.DslDataType.String)
					return global::ValraLix.Dsl.UserRestrictions.Restriction.NoRestriction;
				else
					return global::ValraLix.Dsl.UserRestrictions.Restriction.Defined;
		
			}
		}
		#endregion // RestrictedPropertyHolder implementation

		#region Validation Methods
		/// <summary>
		/// Called through the attribute on save, open and menu validation, like ValidateName in the
		/// base class.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethodAttribute(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateType(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// A null Type and a Type whose Value is null or "" both give the empty-type error; a
			// whitespace Value such as " " is not empty to IsNullOrEmpty and goes on to the model
			// lookup.
			if (Type == null || string.IsNullOrEmpty(Type.Value))
			{
				var typename = this.GetType().Name;
				// The placeholders are swapped: {0} is Name and {1} is the type name, so Name
				// "Speed" on type T gives "The Type of the T 'Speed' must not be empty."
				var errorMessage = string.Format("The Type of the {1} '{0}' must not be empty.", Name, typename);
				context.LogError(errorMessage, "FieldBase.ValidateType", this);
			}
			else{
				// Takes the first DatastructureModel found in this element's partition; if there
				// is none, or its DataTypes is null, the type is not checked and nothing is
				// logged.
				var datastructureModel = base.Partition.ElementDirectory.FindElements(DatastructureModel.DomainClassId).FirstOrDefault() as DatastructureModel;
				// Type.Value must appear in the model's DataTypes, tested with that collection's
				// Contains.
				if (datastructureModel != null && datastructureModel.DataTypes != null && !datastructureModel.DataTypes.Contains(Type.Value))
				{
					var typename = this.GetType().Name;
					// For Name "Speed", Type value "int16" and type T, the message reads "The Type
					// ('int16') of the T 'Speed' is not defined in the Hardware Description."
					var errorMessage = string.Format("The Type ('{1}') of the {2} '{0}' is not defined in the Hardware Description.", Name, Type.Value, typename);
					context.LogError(errorMessage, "FieldBase.ValidateType", this);
				}
			}
		}
		#endregion
	
		#region TypePropertyHandler
		/// <summary>
		/// Handles the Type property with the same compare-then-notify steps as the base class
		/// handlers.
		/// </summary>
		internal sealed class TypePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<FieldBase, global::ValraLix.Flow.DataTypes.DataTypeString>
		{
			private TypePropertyHandler() { }
			public static readonly TypePropertyHandler Instance = new TypePropertyHandler();
			public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThroughAttribute] get { return TypeDomainPropertyId; } }
			public sealed override global::ValraLix.Flow.DataTypes.DataTypeString GetValue(FieldBase element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.typePropertyStorage;
			}
			public sealed override void SetValue(FieldBase element, global::ValraLix.Flow.DataTypes.DataTypeString newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				global::ValraLix.Flow.DataTypes.DataTypeString oldValue = this.GetValue(element);
				// Uses DataTypeString's != operator, so whether two equal-looking instances count
				// as a change depends on how that type defines equality.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.typePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		#region Type domain property code

		/// <summary>
		/// Type domain property id.
		/// </summary>
		public static readonly global::System.Guid TypeDomainPropertyId = new global::System.Guid(0xe41d0f0f, 0xff4b, 0x4e45, 0x8d, 0x73, 0xbb, 0xc8, 0xda, 0xfb, 0xf2, 0x0c);


		/// <summary>
		/// The declared default " " is the same text used to build the initial value of
		/// typePropertyStorage.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(typeof(global::ValraLix.Flow.DataTypes.DataTypeString), " ")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("e41d0f0f-ff4b-4e45-8d73-bbc8dafbf20c")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.Datastructures.FieldBase/Type.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.Datastructures.FieldBase/Type.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.Datastructures.FieldBase/Type.Category", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public global::ValraLix.Flow.DataTypes.DataTypeString Type
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.typePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				TypePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region StringLengthPropertyHandler
		/// <summary>
		/// Handles StringLength; the value is a ushort, so it ranges from 0 to 65535.
		/// </summary>
		internal sealed class StringLengthPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<FieldBase, ushort>
		{
			private StringLengthPropertyHandler() { }
			public static readonly StringLengthPropertyHandler Instance = new StringLengthPropertyHandler();
			public sealed override global::System.Guid DomainPropertyId { [global::System.Diagnostics.DebuggerStepThroughAttribute] get { return StringLengthDomainPropertyId; } }
			public sealed override ushort GetValue(FieldBase element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.stringLengthPropertyStorage;
			}
			public sealed override void SetValue(FieldBase element, ushort newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// Assigning the current length again raises no notifications and leaves the field
				// untouched.
				ushort oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.stringLengthPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		#region StringLength domain property code

		/// <summary>
		/// StringLength domain property id.
		/// </summary>
		public static readonly global::System.Guid StringLengthDomainPropertyId = new global::System.Guid(0x298ca973, 0x33b9, 0x47cb, 0x9b, 0xf4, 0x12, 0x0f, 0x8e, 0x16, 0x74, 0x73);

		/// <summary>
		/// Additional size of the String
		/// </summary>
		
		[global::System.ComponentModel.DefaultValue(20)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("298ca973-33b9-47cb-9bf4-120f8e167473")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.Datastructures.FieldBase/StringLength.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.Datastructures.FieldBase/StringLength.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.Datastructures.FieldBase/StringLength.Category", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public ushort StringLength
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.stringLengthPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The length is stored whatever Type is; GetRestriction only reports whether the
				// property is restricted and neither clears nor checks this value.
				StringLengthPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region private properties

		/// <summary>
		/// The initial Type comes from converting " " through SerializationUtilities.GetValue, the
		/// same text as the DefaultValue attribute on Type.
		/// </summary>
		private global::ValraLix.Flow.DataTypes.DataTypeString typePropertyStorage = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetValue<global::ValraLix.Flow.DataTypes.DataTypeString>(" ");

		/// <summary>
		/// Starts at 20, matching the DefaultValue(20) attribute on StringLength.
		/// </summary>
		private ushort stringLengthPropertyStorage = 20;

		#endregion
	}
}
