namespace ValraLix.Flow.HardwareDescription
{
	using System;
	using System.Linq;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Validation;
	using ValraLix.Dsl.UserRestrictions;

	/// <summary>
	/// DomainClass Variable.
	/// </summary>
	[RestrictedProperty(2, "CallGetter", Restriction.Hidden)]
	[RestrictedProperty(4, "CallGetter", Restriction.Hidden)]
	[RestrictedProperty(2, "Type", Restriction.NoUserUpdateableInstances)]
	[RestrictedProperty(4, "Type", Restriction.NoUserUpdateableInstances)]
	[RestrictedProperty(2, "CallSetter", Restriction.Hidden)]
	[RestrictedProperty(4, "CallSetter", Restriction.Hidden)]
	[DisplayNameResource("ValraLix.Flow.HardwareDescription.Variable.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.HardwareDescription.Variable.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[ValidationState(ValidationState.Enabled)]
[CLSCompliant(true)]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	[DomainObjectId("5b64705a-2c88-48b4-ba13-89aa5409da0f")]
	public partial class Variable : EnableableShapeMappedDomainClass , ValraLix.DslTools.IDynamicCanDelete
	{
		#region Constructor

		/// <summary>
		/// DomainClass Variable was defined by:
		/// DomainClass Variable
		/// </summary>
		/// <param name="store">Store in which this instance should be created.</param>
		/// <param name="propertyAssignments">List of domain properties qualified by domain name to be initialized.</param>
		public Variable(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition in which this instance should be created.</param>
		/// <param name="propertyAssignments">List of domain properties qualified by domain name to be initialized.</param>
		public Variable(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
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
			// Deletion is allowed in restriction modes 0, 1 and 3 and refused in every other mode.
			// The same modes 2 and 4 that hide CallGetter and CallSetter and lock Type in the
			// class attributes are therefore also the modes that refuse deletion. Any new mode
			// value falls into the refused group unless it is added here.
			int mode = UserRestrictionProvider.GetRestrictionMode(this.Store);
			return mode == 0 || mode == 1 || mode == 3;
		}

		#endregion

		#region MergeConfigure

		/// <summary>
		/// This method is called upon completion of a merge operation. 
		/// Subclasses can override this method to do any one-off processing that might be required. 
		/// Specifically, it allows you to configure an element that has been newly merged into a store.</summary>
		/// <param name="elementGroup">A group of model elements that are linked through containment relationship and are to be merged together.</param>
		protected override void MergeConfigure(global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			// The base merge runs first, so any Type value it sets for the merged element is kept.
			// A default is supplied afterwards only if Type is still null.
			base.MergeConfigure(elementGroup);
			// A Variable that arrives by merge with no Type gets an empty DataTypeString rather
			// than null. ValidateType still reports it as empty until a Value is given, but other
			// code that reads Type after a merge does not have to handle null.
			if (this.Type == null) this.Type = new ValraLix.Flow.DataTypes.DataTypeString();
		}

		#endregion

		#region DomainRole Owning Platform

		/// <summary>
		/// This runs from the validation menu and when the model is opened and saved. A Variable
		/// with no type is therefore reported on every save, not only when validation is run by
		/// hand.
		/// </summary>
		[ValidationMethod(ValidationCategories.Menu | ValidationCategories.Open | ValidationCategories.Save)]
		private void ValidateType(ValidationContext context)
		{
			// A null Type and a Type with a null or empty Value are one error. For a null Type the
			// check stops at the first test, so Type.Value is never read on null.
			if (Type == null || string.IsNullOrEmpty(Type.Value))
			{
				string errorMessage = String.Format("The Type of the Variable '{0}' must not be empty.", Name);
				context.LogError(errorMessage, "Variable.ValidateType", this);
			}
			else
			{
				// The Value must match the Name of some DataType in the owning model exactly, with
				// ordinal and case-sensitive string equality. For example, "uint8" does not match
				// a DataType named "UInt8". This line reads Platform.HardwareDescriptionModel
				// without a null check, so it depends on the Variable being linked to a Platform
				// that is itself linked to a model.
				if (Platform.HardwareDescriptionModel.DataTypes.FirstOrDefault(d =>
					d.Name == Type.Value) == null)
				{
					// The type name is shown first and the variable name second, which matches the
					// order of the arguments that follow.
					string errorMessage = String.Format("The Type '{0}' of the Variable '{1}' is not defined in this Hardware Description.",
						Type.Value, Name);
					context.LogError(errorMessage, "Variable.ValidateType", this);
				}
			}
		}
		/// <summary>
		/// A Variable passes only if it has a getter, a setter, or both. Each call that is present
		/// must also contain a function name alone.
		/// </summary>
		[ValidationMethod(ValidationCategories.Menu | ValidationCategories.Open | ValidationCategories.Save)]
		private void ValidateCalls(ValidationContext context)
		{
			// Presence is tested against the empty string, which is the initial value of the
			// storage. A CallGetter made only of spaces counts as present and is then checked by
			// ValidateCall.
			bool hasGet = (this.CallGetter != "");
			bool hasSet = (this.CallSetter != "");
			// The getter and setter are checked independently. If both are malformed, two separate
			// errors are logged.
			if (hasGet) ValidateCall(context, this.CallParameterGetter, "Get");
			if (hasSet) ValidateCall(context, this.CallParameterSetter, "Set");
			// This error is logged only when neither call is present. A present but malformed call
			// is reported by ValidateCall instead, not here.
			if (!hasGet && !hasSet)
			{
				string errorMessage = String.Format("The Call Properties of Variable '{0}' are both empty. Please provide at least a Getter or a Setter (or both).", Name);
				context.LogError(errorMessage, "Variable.ValidateCalls", this);
			}
		}
		/// <summary>
		/// The name argument is only the "Get" or "Set" label that appears in the message. The call
		/// is rejected if it has any parameter, including an enabled parameter, or if it has no
		/// function. Only a bare function name passes.
		/// </summary>
		private void ValidateCall(ValidationContext context, CallParameter call, string name)
		{
			if ((call.HasEnabledParameter || call.HasParameter) || !call.HasFunction)
			{
				// Format index {1} is the Get/Set label and {0} is the Variable name, so the
				// argument order differs from the order of the placeholders in the text.
				string errorMessage = String.Format("The {1} Call Property of Variable '{0}' is invalid. Please provide only the Function Name.", Name, name);
				context.LogError(errorMessage, "Variable.ValidateCall", this);
			}
		}

		/// <summary>
		/// Gets or sets the linked element for the Owning Platform domain role.
		/// owning Platform.
		/// </summary>
		public virtual global::ValraLix.Flow.HardwareDescription.Platform Platform
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The Platform is found through the Variable role of the PlatformHasVariables
				// link. The result is null when no such link exists.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ValraLix.Flow.HardwareDescription.PlatformHasVariables.VariableDomainRoleId) as global::ValraLix.Flow.HardwareDescription.Platform;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Setting this property creates or replaces the PlatformHasVariables link for this
				// Variable in the store, instead of storing a field.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ValraLix.Flow.HardwareDescription.PlatformHasVariables.VariableDomainRoleId, value);
			}
		}

		#endregion
	}

	#region VariableDomainModel

#pragma warning disable 0436

	public partial class Variable
	{
		#region Constructor, domain class Id

		/// <summary>
		/// Variable domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x5b64705a, 0x2c88, 0x48b4, 0xba, 0x13, 0x89, 0xaa, 0x54, 0x09, 0xda, 0x0f);
		#endregion


	}
#pragma warning restore 0436
	#endregion
	#region CallGetter domain property code

	public partial class Variable
	{
		#region CallGetter domain property Id

		/// <summary>
		/// CallGetter domain property Id.
		/// </summary>
		public static readonly global::System.Guid CallGetterDomainPropertyId = new global::System.Guid(0x75db55fd, 0x3a16, 0x4d2f, 0x9e, 0xe2, 0x25, 0x5e, 0x95, 0x88, 0xab, 0xdd);

		#endregion
		#region CallGetter domain property handler

		/// <summary>
		/// CallGetter domain property handler.
		/// </summary>
		internal sealed class CallGetterPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Variable, string>
		{

			#region Constructor

			/// <summary>
			/// CallGetter domain property handler singleton constructor.
			/// </summary>
			private CallGetterPropertyHandler()
			  : base()
			{
			}

			/// <summary>
			/// CallGetter domain property handler singleton.
			/// </summary>
			public static readonly CallGetterPropertyHandler Instance = new CallGetterPropertyHandler();

			#endregion

			#region DomainPropertyId

			/// <summary>
			/// Returns the domain property Id for the CallGetter domain property.
			/// </summary>
			public override sealed global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return CallGetterDomainPropertyId;
				}
			}

			#endregion

			#region GetValue

			/// <summary>
			/// Gets the value of the CallGetter domain property.
			/// </summary>
			/// <param name="element">Variable instance.</param>
			/// <returns>Property value.</returns>
			public sealed override string GetValue(Variable element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.callGetterPropertyStorage;
			}

			#endregion

			#region SetValue

			/// <summary>
			/// Sets the value of the CallGetter domain property.
			/// </summary>
			/// <param name="element">Variable instance.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(Variable element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = GetValue(element);
				// The change events fire only when the value actually differs by string equality.
				// Setting the same text again raises no change.
				if (newValue != oldValue) 
				{
					// ValueChanging is raised before the storage is written and ValueChanged
					// after, so listeners see the old value in the first event and the new value
					// in the second.
					ValueChanging(element, oldValue, newValue);
					element.callGetterPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion
		}

		#endregion
		#region CallGetter property

		/// <summary>
		/// Gets or sets the CallGetter domain property value.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2231:OverloadOperatorEqualsOnOverloadingValueTypeEquals", Justification = "Generated code.")]		[DescriptionResource("ValraLix.Flow.HardwareDescription.Variable/CallGetter.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		[CategoryResource("ValraLix.Flow.HardwareDescription.Variable/CallGetter.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DomainObjectId("75db55fd-3a16-4d2f-9ee2-255e9588abdd")]
		[DisplayNameResource("ValraLix.Flow.HardwareDescription.Variable/CallGetter.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		public string CallGetter
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.callGetterPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				Variable.CallGetterPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Storage for the CallGetter domain property.
		/// </summary>
		private string callGetterPropertyStorage = string.Empty;

		#endregion
	}
	#endregion

	#region CallSetter domain property code

	public partial class Variable
	{
		#region CallSetter domain property Id

		/// <summary>
		/// CallSetter domain property Id.
		/// </summary>
		public static readonly global::System.Guid CallSetterDomainPropertyId = new global::System.Guid(0xe16e2648, 0xfafb, 0x469b, 0xb7, 0x38, 0x95, 0x97, 0xdb, 0x10, 0x4b, 0x5b);

		#endregion
		#region CallSetter domain property handler

		/// <summary>
		/// CallSetter domain property handler.
		/// </summary>
		internal sealed class CallSetterPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Variable, string>
		{

			#region Constructor

			/// <summary>
			/// CallSetter domain property handler singleton constructor.
			/// </summary>
			private CallSetterPropertyHandler()
			  : base()
			{
			}

			/// <summary>
			/// CallSetter domain property handler singleton.
			/// </summary>
			public static readonly CallSetterPropertyHandler Instance = new CallSetterPropertyHandler();

			#endregion

			#region DomainPropertyId

			/// <summary>
			/// Returns the domain property Id for the CallSetter domain property.
			/// </summary>
			public override sealed global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return CallSetterDomainPropertyId;
				}
			}

			#endregion

			#region GetValue

			/// <summary>
			/// Gets the value of the CallSetter domain property.
			/// </summary>
			/// <param name="element">Variable instance.</param>
			/// <returns>Property value.</returns>
			public sealed override string GetValue(Variable element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.callSetterPropertyStorage;
			}

			#endregion

			#region SetValue

			/// <summary>
			/// Sets the value of the CallSetter domain property.
			/// </summary>
			/// <param name="element">Variable instance.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(Variable element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = GetValue(element);
				// The setter follows the same rule as the getter: change events are raised only
				// when the new text differs from the stored text.
				if (newValue != oldValue) 
				{
					ValueChanging(element, oldValue, newValue);
					element.callSetterPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion
		}

		#endregion
		#region CallSetter property

		/// <summary>
		/// Gets or sets the CallSetter domain property value.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2231:OverloadOperatorEqualsOnOverloadingValueTypeEquals", Justification = "Generated code.")]		[DescriptionResource("ValraLix.Flow.HardwareDescription.Variable/CallSetter.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		[CategoryResource("ValraLix.Flow.HardwareDescription.Variable/CallSetter.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DomainObjectId("e16e2648-fafb-469b-b738-9597db104b5b")]
		[DisplayNameResource("ValraLix.Flow.HardwareDescription.Variable/CallSetter.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		public string CallSetter
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.callSetterPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				Variable.CallSetterPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Storage for the CallSetter domain property.
		/// </summary>
		private string callSetterPropertyStorage = string.Empty;

		#endregion
	}
	#endregion

	#region Type domain property code

	public partial class Variable
	{
		#region Type domain property Id

		/// <summary>
		/// Type domain property Id.
		/// </summary>
		public static readonly global::System.Guid TypeDomainPropertyId = new global::System.Guid(0x883f7947, 0x45e4, 0x44fd, 0xbf, 0xa7, 0xc4, 0x62, 0x47, 0x54, 0x12, 0xec);

		#endregion
		#region Type domain property handler

		/// <summary>
		/// Type domain property handler.
		/// </summary>
		internal sealed class TypePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Variable, global::ValraLix.Flow.DataTypes.DataTypeString>
		{

			#region Constructor

			/// <summary>
			/// Type domain property handler singleton constructor.
			/// </summary>
			private TypePropertyHandler()
			  : base()
			{
			}

			/// <summary>
			/// Type domain property handler singleton.
			/// </summary>
			public static readonly TypePropertyHandler Instance = new TypePropertyHandler();

			#endregion

			#region DomainPropertyId

			/// <summary>
			/// Returns the domain property Id for the Type domain property.
			/// </summary>
			public override sealed global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return TypeDomainPropertyId;
				}
			}

			#endregion

			#region GetValue

			/// <summary>
			/// Gets the value of the Type domain property.
			/// </summary>
			/// <param name="element">Variable instance.</param>
			/// <returns>Property value.</returns>
			public sealed override global::ValraLix.Flow.DataTypes.DataTypeString GetValue(Variable element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.typePropertyStorage;
			}

			#endregion

			#region SetValue

			/// <summary>
			/// Sets the value of the Type domain property.
			/// </summary>
			/// <param name="element">Variable instance.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(Variable element, global::ValraLix.Flow.DataTypes.DataTypeString newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				global::ValraLix.Flow.DataTypes.DataTypeString oldValue = GetValue(element);
				// The values are compared with the != operator, which is reference inequality
				// unless DataTypeString overloads it. Without an overload, assigning a different
				// but equal-looking instance still raises change events.
				if (newValue != oldValue) 
				{
					ValueChanging(element, oldValue, newValue);
					element.typePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion
		}

		#endregion
		#region Type property

		/// <summary>
		/// Gets or sets the Type domain property value.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2231:OverloadOperatorEqualsOnOverloadingValueTypeEquals", Justification = "Generated code.")]		[DescriptionResource("ValraLix.Flow.HardwareDescription.Variable/Type.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		[CategoryResource("ValraLix.Flow.HardwareDescription.Variable/Type.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[DomainObjectId("883f7947-45e4-44fd-bfa7-c462475412ec")]
		[DisplayNameResource("ValraLix.Flow.HardwareDescription.Variable/Type.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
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
				Variable.TypePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Storage for the Type domain property.
		/// </summary>
		private global::ValraLix.Flow.DataTypes.DataTypeString typePropertyStorage;

		#endregion
	}
	#endregion

	public partial class Variable
	{
		/// <summary>
		/// Each read parses the current CallSetter text into a new CallParameter. Changes made to
		/// the returned object are never written back to the Variable.
		/// </summary>
		public CallParameter CallParameterSetter
		{
			get { return new CallParameter(this.CallSetter); }
		}
		/// <summary>
		/// Each read builds a new CallParameter from CallGetter, so it always reflects the current
		/// text.
		/// </summary>
		public CallParameter CallParameterGetter
		{
			get { return new CallParameter(this.CallGetter); }
		}
	}
}
