using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;
using ValraLix.Dsl;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// DomainClass Function.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"ValraLix.Flow.Datastructures.Function.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("a48f2dc3-ab1c-41c7-bff0-d7bf0bdb19fc")]
	[Microsoft.VisualStudio.Modeling.Validation.ValidationStateAttribute(Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute(@"ValraLix.Flow.Datastructures.Function.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
[global::System.CLSCompliant(true)]
	public class Function : global::ValraLix.Flow.Datastructures.ExternalVisibleDomainClass
	{
		#region Constructor, domain class Id

		/// <summary>
		/// Function domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xa48f2dc3, 0xab1c, 0x41c7, 0xbf, 0xf0, 0xd7, 0xbf, 0x0b, 0xdb, 0x19, 0xfc);

		/// <summary>
		/// Function domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Function(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Function domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Function(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion
		#region Domain properties

		#region InternalRecordIdForReturn
		/// <summary>
		/// InternalRecordIdForReturn domain property Id.
		/// </summary>
		public static readonly global::System.Guid InternalRecordIdForReturnDomainPropertyId = new global::System.Guid(0x9cf3a6f5, 0xa5ae, 0x479b, 0x8d, 0x22, 0xe9, 0x63, 0x4a, 0x7a, 0x16, 0xc9);

		private byte internalRecordIdForReturnPropertyStorage;
		/// <summary>
		/// DomainProperty InternalRecordIdForReturn.
		/// </summary>
		/// <remarks>
		/// Use this property handler (<see cref="global::ValraLix.Flow.Datastructures.Function.InternalRecordIdForReturnPropertyHandler.Instance"/>) only when special processing is required.
		/// Otherwise, use the simpler id-based property accessors available on the <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement"/> class.
		/// </remarks>
		/// <param name="element">Function instance whose property value is to be retrieved.</param>
		/// <returns>Property value.</returns>
		/// <seealso cref="global::Microsoft.VisualStudio.Modeling.ModelElement.GetValue(global::System.Guid)"/>
		/// <seealso cref="global::Microsoft.VisualStudio.Modeling.ModelElement.GetValue(global::Microsoft.VisualStudio.Modeling.DomainPropertyInfo)"/>
		/// <seealso cref="global::Microsoft.VisualStudio.Modeling.ModelElement.SetValue(global::System.Guid,object)"/>
		/// <seealso cref="global::Microsoft.VisualStudio.Modeling.ModelElement.SetValue(global::Microsoft.VisualStudio.Modeling.DomainPropertyInfo,object)"/>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"ValraLix.Flow.Datastructures.Function/InternalRecordIdForReturn.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("9cf3a6f5-a5ae-479b-8d22-e9634a7a16c9")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute(@"ValraLix.Flow.Datastructures.Function/InternalRecordIdForReturn.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute(@"ValraLix.Flow.Datastructures.Function/InternalRecordIdForReturn.Category", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public byte InternalRecordIdForReturn
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.internalRecordIdForReturnPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// The setter goes through the handler so that change notifications fire. Writing
				// the storage field directly would skip them.
				global::ValraLix.Flow.Datastructures.Function.InternalRecordIdForReturnPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// DomainProperty InternalRecordIdForReturn value handler.
		/// This is an implementation of the <see cref="global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler"/> class specialized for properties of type byte.
		/// </summary>
		/// <remarks>
		/// Use this instance (<see cref="global::ValraLix.Flow.Datastructures.Function.InternalRecordIdForReturnPropertyHandler.Instance"/>) if you need to register an event handler generically to receive property
		/// change notification for this domain property in any element.
		/// To receive change notifications for a single element you may use the simpler id-based notification features available on
		/// the <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement"/> class.
		/// </remarks>
		/// <example>
		/// The following code shows how to add a property change event handler on a specific element.
		/// <code>
		///		SomeElement.PropertyChanged += SomeElementPropertyChangedEventHandler;
		///
		///		private void SomeElementPropertyChangedEventHandler(object sender, ElementPropertyChangedEventArgs e)
		///		{
		///			if (e.DomainProperty.Id == Function.InternalRecordIdForReturnDomainPropertyId)
		///			{
		///				// Do something.
		///			}
		///		}
		/// </code>
		/// The following code shows how to add a generic property change event handler.
		/// <code>
		///		Store.EventManagerDirectory.ElementPropertyChanged.Add(Function.DomainClassId, Function.InternalRecordIdForReturnDomainPropertyId, InternalRecordIdForReturnPropertyChangedEventHandler);
		///
		///		private void InternalRecordIdForReturnPropertyChangedEventHandler(object sender, ElementPropertyChangedEventArgs e)
		///		{
		///			Function element = e.ModelElement as Function;
		///			
		///			// Do something.
		///		}
		/// </code>
		/// </example>
		internal sealed class InternalRecordIdForReturnPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.Datastructures.Function, byte>
		{
			/// <summary>
			/// Default constructor
			/// </summary>
			private InternalRecordIdForReturnPropertyHandler()
				: base()
			{
			}

			/// <summary>
			///  DomainProperty InternalRecordIdForReturn value handler singleton instance.
			///  Use this instance if you need to register an event handler generically to receive property change notification.
			/// </summary>
			public static readonly global::ValraLix.Flow.Datastructures.Function.InternalRecordIdForReturnPropertyHandler Instance = new global::ValraLix.Flow.Datastructures.Function.InternalRecordIdForReturnPropertyHandler();

			/// <summary>
			/// DomainProperty InternalRecordIdForReturn value handler.
			///  Property domain id.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get
				{
					return InternalRecordIdForReturnDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value of the underlying DomainProperty 'InternalRecordIdForReturn' for the specified element.
			/// </summary>
			/// <param name="element">Function instance whose property value is to be retrieved.</param>
			/// <returns>Property value.</returns>
			/// <seealso cref="global::Microsoft.VisualStudio.Modeling.ModelElement.GetValue(global::Microsoft.VisualStudio.Modeling.DomainPropertyInfo)"/>
			/// <seealso cref="SetValue(Function, byte)"/>
			/// <seealso cref="global::ValraLix.Flow.Datastructures.Function.InternalRecordIdForReturn"/>
			public sealed override byte GetValue(global::ValraLix.Flow.Datastructures.Function element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.internalRecordIdForReturnPropertyStorage;
			}

			/// <summary>
			/// Sets the value of the underlying DomainProperty 'InternalRecordIdForReturn' for the specified element.
			/// </summary>
			/// <param name="element">Function instance whose property value is to be modified.</param>
			/// <param name="newValue">New value to set the property to.</param>
			public sealed override void SetValue(global::ValraLix.Flow.Datastructures.Function element, byte newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// Equal values return early, so setting the same id again raises neither
				// ValueChanging nor ValueChanged.
				byte oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					// ValueChanging runs before the storage is written and ValueChanged runs after
					// it, so handlers see the old value first and the new value second.
					this.ValueChanging(element, oldValue, newValue);
					element.internalRecordIdForReturnPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}

		#endregion
		#endregion
		#region Association Relationships

		/// <summary>
		/// Parameters collection.
		/// Represents the navigable Parameters role in the <see cref="FunctionHasParameters"/> relationship.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.Parameter> Parameters
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The collection reflects the FunctionHasParameters links in which this element
				// plays the Function role.
				return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.Parameter>, global::ValraLix.Flow.Datastructures.Parameter>(global::ValraLix.Flow.Datastructures.FunctionHasParameters.FunctionDomainRoleId);
			}
		}

		/// <summary>
		/// ReturnValues collection.
		/// Represents the navigable ReturnValues role in the <see cref="FunctionHasReturnValues"/> relationship.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.ReturnValue> ReturnValues
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The collection reflects the FunctionHasReturnValues links in which this element
				// plays the Function role.
				return base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.Datastructures.ReturnValue>, global::ValraLix.Flow.Datastructures.ReturnValue>(global::ValraLix.Flow.Datastructures.FunctionHasReturnValues.FunctionDomainRoleId);
			}
		}

		/// <summary>
		/// DatastructureModel opposite domain role instance accessor.
		/// This property provides access to the opposite role played by a <see cref="global::ValraLix.Flow.Datastructures.DatastructureModel"/> instance over the owning domain relationship instance.
		/// </summary>
		/// <seealso cref="DatastructureModelHasFunctions.FunctionDomainRoleId"/>
		public virtual global::ValraLix.Flow.Datastructures.DatastructureModel DatastructureModel
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// This returns null when there is no owning model or when the linked element is
				// not a DatastructureModel.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ValraLix.Flow.Datastructures.DatastructureModelHasFunctions.FunctionDomainRoleId) as global::ValraLix.Flow.Datastructures.DatastructureModel;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Setting the owning model goes through the FunctionHasFunctions role links rather
				// than a stored field.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ValraLix.Flow.Datastructures.DatastructureModelHasFunctions.FunctionDomainRoleId, value);
			}
		}

		#endregion
		#region Element merging

		/// <summary>
		/// Returns a value indicating whether the source element represented by the specified root ProtoElement can be added to this element.
		/// </summary>
		/// <param name="rootElement">Root of the merge operation currently underway, or <see langword="null"/> if a merge is not in progress.</param>
		/// <param name="elementGroupPrototype">Element group prototype of the element being merged.</param>
		/// <returns><see langword="true" /> if <paramref name="elementGroupPrototype" /> can be merged into an instance of this domain class; <see langword="false" /> otherwise.</returns>
		protected override bool CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			if (elementGroupPrototype == null) throw new global::System.ArgumentNullException("elementGroupPrototype");
			// A null root means no merge is in progress, and the decision falls to the base class.
			if (rootElement != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo targetDomainClass = Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// A root of type ReturnValue or Parameter, or any class derived from them, can
				// always be merged into a Function.
				if (targetDomainClass.IsDerivedFrom(global::ValraLix.Flow.Datastructures.ReturnValue.DomainClassId)) return true;
				if (targetDomainClass.IsDerivedFrom(global::ValraLix.Flow.Datastructures.Parameter.DomainClassId)) return true;
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// Called by the merge process to create a relationship between this target element and the specified source element.
		/// </summary>
		/// <param name="sourceElement">Source element that is being merged into this element.</param>
		/// <param name="elementGroup">Target element group to be used.</param>
		protected override void MergeRelate(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			if (sourceElement == null) throw new global::System.ArgumentNullException("sourceElement");
			
			// A merged ReturnValue is attached through FunctionHasReturnValues and nothing else is
			// done with it.
			global::ValraLix.Flow.Datastructures.ReturnValue returnValueCast = sourceElement as global::ValraLix.Flow.Datastructures.ReturnValue;
			if (returnValueCast != null)
			{
				// ReturnValues
				ReturnValues.Add(returnValueCast);
				return;
			}
			// A merged Parameter is attached through FunctionHasParameters and nothing else is
			// done with it.
			global::ValraLix.Flow.Datastructures.Parameter parameterCast = sourceElement as global::ValraLix.Flow.Datastructures.Parameter;
			if (parameterCast != null)
			{
				// Parameters
				Parameters.Add(parameterCast);
				return;
			}
			// An extension element is left unrelated when the top-level transaction context holds
			// this key. Without the key it goes to the base class.
			if (sourceElement is Microsoft.VisualStudio.Modeling.ExtensionElement
                && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
            {
                return;
            }
			
			base.MergeRelate(sourceElement, elementGroup);
		}
 		
		/// <summary>
		/// Disconnects the specified element from this element by removing the links created by MergeRelate.
		/// </summary>
		/// <param name="sourceElement">Element to be disconnected.</param>
		protected override void MergeDisconnect(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			if (sourceElement == null) throw new global::System.ArgumentNullException("sourceElement");

			// Every FunctionHasReturnValues link between this function and the element is deleted,
			// so duplicate links are removed as well.
			global::ValraLix.Flow.Datastructures.ReturnValue returnValueCast = sourceElement as global::ValraLix.Flow.Datastructures.ReturnValue;
			if (returnValueCast != null)
			{
				// ReturnValues
				foreach (global::ValraLix.Flow.Datastructures.FunctionHasReturnValues link in global::ValraLix.Flow.Datastructures.FunctionHasReturnValues.GetLinks(this, returnValueCast))
				{
					link.Delete(global::ValraLix.Flow.Datastructures.FunctionHasReturnValues.FunctionDomainRoleId, global::ValraLix.Flow.Datastructures.FunctionHasReturnValues.ReturnValueDomainRoleId);
				}
				return;
			}
			// Every FunctionHasParameters link between this function and the element is deleted,
			// so duplicate links are removed as well.
			global::ValraLix.Flow.Datastructures.Parameter parameterCast = sourceElement as global::ValraLix.Flow.Datastructures.Parameter;
			if (parameterCast != null)
			{
				// Parameters
				foreach (global::ValraLix.Flow.Datastructures.FunctionHasParameters link in global::ValraLix.Flow.Datastructures.FunctionHasParameters.GetLinks(this, parameterCast))
				{
					link.Delete(global::ValraLix.Flow.Datastructures.FunctionHasParameters.FunctionDomainRoleId, global::ValraLix.Flow.Datastructures.FunctionHasParameters.ParameterDomainRoleId);
				}
				return;
			}
			
			base.MergeDisconnect(sourceElement);
		}
 		
		#endregion
		#region Validation methods

		/// <summary>
		/// Adds validation errors for non-unique field names and wrong type settings.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | 
			Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu | 
			Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save)]
		private void ValidateFields(ValidationContext context)
		{
			// Names are checked for uniqueness within each collection on its own. The shown checks
			// do not compare parameter names against return value names.
			ValidationHelper.CheckNameUniqueness(context,
				Parameters,
                "Function.ValidateFields",
				x => x.Name);

			ValidationHelper.CheckNameUniqueness(context,
				ReturnValues,
                "Function.ValidateFields",
				x => x.Name);

			// A parameter whose type resolves to Void is reported as a type error. The function's
			// own Name is passed along for the message.
			ValidationHelper.CheckFieldTypes(context,
				Parameters,
                "Function.ValidateParameterTypes",
				x => x.Type.AsDslType(Store) != ValraLix.Flow.HardwareDescription.Data.DslDataType.Void,
				x => x.Type.AsDslType(Store).ToString(),
				x => x.Name,
				Name);

			// A return value whose type resolves to Void is reported in the same way as a Void
			// parameter.
			ValidationHelper.CheckFieldTypes(context,
				ReturnValues,
                "Function.ValidateReturnValueTypes",
				x => x.Type.AsDslType(Store) != ValraLix.Flow.HardwareDescription.Data.DslDataType.Void,
				x => x.Type.AsDslType(Store).ToString(),
				x => x.Name,
				Name);


		}

		/// <summary>
		/// Validates the InternalIds and adds errors if they collide.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | 
			Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu | 
			Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save)]
		private void ValidateInternalIds(ValidationContext context)
		{
			// Only equality is an error. Both ids are compared as numbers, so InternalRecordId 3
			// with InternalRecordIdForReturn 3 logs the error, while 3 and 4 pass.
			// InternalRecordId is inherited from the base class.
			if (this.InternalRecordId != this.InternalRecordIdForReturn)
			{
				return;
			}

			string message = string.Format("The two Internal RecordIds of the function '{0}' must not be the same.", this.Name);
			context.LogError(message, 
                            "Function.ValidateInternalIds",
								this);
		}

		#endregion
	}

	/// <summary>
	/// DomainClass OptionalField.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"ValraLix.Flow.Datastructures.OptionalField.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("1df2ee4c-8f62-4c02-9071-97c78d11a32d")]
	[Microsoft.VisualStudio.Modeling.Validation.ValidationStateAttribute(Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute(@"ValraLix.Flow.Datastructures.OptionalField.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	public abstract class OptionalField : global::ValraLix.Flow.Datastructures.FieldBase
	{
		#region Constructor, domain class Id

		/// <summary>
		/// OptionalField domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x1df2ee4c, 0x8f62, 0x4c02, 0x90, 0x71, 0x97, 0xc7, 0x8d, 0x11, 0xa3, 0x2d);

		/// <summary>
		/// OptionalField domain class constructor.
		/// Must be protected as this class is abstract.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected OptionalField(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion
		#region Domain properties

		#region Optional
		/// <summary>
		/// Optional domain property Id.
		/// </summary>
		public static readonly global::System.Guid OptionalDomainPropertyId = new global::System.Guid(0x293132d9, 0x2b2a, 0x477d, 0x8d, 0xae, 0xeb, 0x57, 0x2b, 0x31, 0x65, 0x10);

		private bool optionalPropertyStorage;
		/// <summary>
		/// DomainProperty Optional.
		/// </summary>
		/// <remarks>
		/// Use this property handler (<see cref="global::ValraLix.Flow.Datastructures.OptionalField.OptionalPropertyHandler.Instance"/>) only when special processing is required.
		/// Otherwise, use the simpler id-based property accessors available on the <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement"/> class.
		/// </remarks>
		/// <param name="element">OptionalField instance whose property value is to be retrieved.</param>
		/// <returns>Property value.</returns>
		/// <seealso cref="global::Microsoft.VisualStudio.Modeling.ModelElement.GetValue(global::System.Guid)"/>
		/// <seealso cref="global::Microsoft.VisualStudio.Modeling.ModelElement.GetValue(global::Microsoft.VisualStudio.Modeling.DomainPropertyInfo)"/>
		/// <seealso cref="global::Microsoft.VisualStudio.Modeling.ModelElement.SetValue(global::System.Guid,object)"/>
		/// <seealso cref="global::Microsoft.VisualStudio.Modeling.ModelElement.SetValue(global::Microsoft.VisualStudio.Modeling.DomainPropertyInfo,object)"/>
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute(@"ValraLix.Flow.Datastructures.OptionalField/Optional.Category", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("293132d9-2b2a-477d-8dae-eb572b316510")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute(@"ValraLix.Flow.Datastructures.OptionalField/Optional.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"ValraLix.Flow.Datastructures.OptionalField/Optional.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public bool Optional
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.optionalPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// The setter goes through the handler so that change notifications fire. Writing
				// the storage field directly would skip them.
				global::ValraLix.Flow.Datastructures.OptionalField.OptionalPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// DomainProperty Optional value handler.
		/// This is an implementation of the <see cref="global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler"/> class specialized for properties of type bool.
		/// </summary>
		/// <remarks>
		/// Use this instance (<see cref="global::ValraLix.Flow.Datastructures.OptionalField.OptionalPropertyHandler.Instance"/>) if you need to register an event handler generically to receive property
		/// change notification for this domain property in any element.
		/// To receive change notifications for a single element you may use the simpler id-based notification features available on
		/// the <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement"/> class.
		/// </remarks>
		/// <example>
		/// The following code shows how to add a property change event handler on a specific element.
		/// <code>
		///		SomeElement.PropertyChanged += SomeElementPropertyChangedEventHandler;
		///
		///		private void SomeElementPropertyChangedEventHandler(object sender, ElementPropertyChangedEventArgs e)
		///		{
		///			if (e.DomainProperty.Id == OptionalField.OptionalDomainPropertyId)
		///			{
		///				// Do something.
		///			}
		///		}
		/// </code>
		/// The following code shows how to add a generic property change event handler.
		/// <code>
		///		Store.EventManagerDirectory.ElementPropertyChanged.Add(OptionalField.DomainClassId, OptionalField.OptionalDomainPropertyId, OptionalPropertyChangedEventHandler);
		///
		///		private void OptionalPropertyChangedEventHandler(object sender, ElementPropertyChangedEventArgs e)
		///		{
		///			OptionalField element = e.ModelElement as OptionalField;
		///			
		///			// Do something.
		///		}
		/// </code>
		/// </example>
		internal sealed class OptionalPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.Datastructures.OptionalField, bool>
		{
			/// <summary>
			/// Default constructor
			/// </summary>
			private OptionalPropertyHandler()
				: base()
			{
			}

			/// <summary>
			///  DomainProperty Optional value handler singleton instance.
			///  Use this instance if you need to register an event handler generically to receive property change notification.
			/// </summary>
			public static readonly global::ValraLix.Flow.Datastructures.OptionalField.OptionalPropertyHandler Instance = new global::ValraLix.Flow.Datastructures.OptionalField.OptionalPropertyHandler();

			/// <summary>
			/// DomainProperty Optional value handler.
			///  Property domain id.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get
				{
					return OptionalDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value of the underlying DomainProperty 'Optional' for the specified element.
			/// </summary>
			/// <param name="element">OptionalField instance whose property value is to be retrieved.</param>
			/// <returns>Property value.</returns>
			/// <seealso cref="global::Microsoft.VisualStudio.Modeling.ModelElement.GetValue(global::Microsoft.VisualStudio.Modeling.DomainPropertyInfo)"/>
			/// <seealso cref="SetValue(OptionalField, bool)"/>
			/// <seealso cref="global::ValraLix.Flow.Datastructures.OptionalField.Optional"/>
			public sealed override bool GetValue(global::ValraLix.Flow.Datastructures.OptionalField element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.optionalPropertyStorage;
			}

			/// <summary>
			/// Sets the value of the underlying DomainProperty 'Optional' for the specified element.
			/// </summary>
			/// <param name="element">OptionalField instance whose property value is to be modified.</param>
			/// <param name="newValue">New value to set the property to.</param>
			public sealed override void SetValue(global::ValraLix.Flow.Datastructures.OptionalField element, bool newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// Equal values return early, so setting the same flag again raises no change
				// events.
				bool oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.optionalPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}

		#endregion
		#region DefaultValue
		/// <summary>
		/// DefaultValue domain property Id.
		/// </summary>
		public static readonly global::System.Guid DefaultValueDomainPropertyId = new global::System.Guid(0x9d23424b, 0xa4fa, 0x45ea, 0xa3, 0x8e, 0x15, 0x23, 0x06, 0xbc, 0x86, 0xb2);

		/// <summary>
		/// The default starts as the empty string, so an optional Boolean or Integer field whose
		/// default was never filled in fails ValidateDefaultValue.
		/// </summary>
		private string defaultValuePropertyStorage = string.Empty;
		/// <summary>
		/// DomainProperty DefaultValue.
		/// </summary>
		/// <remarks>
		/// Use this property handler (<see cref="global::ValraLix.Flow.Datastructures.OptionalField.DefaultValuePropertyHandler.Instance"/>) only when special processing is required.
		/// Otherwise, use the simpler id-based property accessors available on the <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement"/> class.
		/// </remarks>
		/// <param name="element">OptionalField instance whose property value is to be retrieved.</param>
		/// <returns>Property value.</returns>
		/// <seealso cref="global::Microsoft.VisualStudio.Modeling.ModelElement.GetValue(global::System.Guid)"/>
		/// <seealso cref="global::Microsoft.VisualStudio.Modeling.ModelElement.GetValue(global::Microsoft.VisualStudio.Modeling.DomainPropertyInfo)"/>
		/// <seealso cref="global::Microsoft.VisualStudio.Modeling.ModelElement.SetValue(global::System.Guid,object)"/>
		/// <seealso cref="global::Microsoft.VisualStudio.Modeling.ModelElement.SetValue(global::Microsoft.VisualStudio.Modeling.DomainPropertyInfo,object)"/>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute(@"ValraLix.Flow.Datastructures.OptionalField/DefaultValue.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"ValraLix.Flow.Datastructures.OptionalField/DefaultValue.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("9d23424b-a4fa-45ea-a38e-152306bc86b2")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute(@"ValraLix.Flow.Datastructures.OptionalField/DefaultValue.Category", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public string DefaultValue
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.defaultValuePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// The setter goes through the handler so that change notifications fire. Writing
				// the storage field directly would skip them.
				global::ValraLix.Flow.Datastructures.OptionalField.DefaultValuePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// DomainProperty DefaultValue value handler.
		/// This is an implementation of the <see cref="global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler"/> class specialized for properties of type string.
		/// </summary>
		/// <remarks>
		/// Use this instance (<see cref="global::ValraLix.Flow.Datastructures.OptionalField.DefaultValuePropertyHandler.Instance"/>) if you need to register an event handler generically to receive property
		/// change notification for this domain property in any element.
		/// To receive change notifications for a single element you may use the simpler id-based notification features available on
		/// the <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement"/> class.
		/// </remarks>
		/// <example>
		/// The following code shows how to add a property change event handler on a specific element.
		/// <code>
		///		SomeElement.PropertyChanged += SomeElementPropertyChangedEventHandler;
		///
		///		private void SomeElementPropertyChangedEventHandler(object sender, ElementPropertyChangedEventArgs e)
		///		{
		///			if (e.DomainProperty.Id == OptionalField.DefaultValueDomainPropertyId)
		///			{
		///				// Do something.
		///			}
		///		}
		/// </code>
		/// The following code shows how to add a generic property change event handler.
		/// <code>
		///		Store.EventManagerDirectory.ElementPropertyChanged.Add(OptionalField.DomainClassId, OptionalField.DefaultValueDomainPropertyId, DefaultValuePropertyChangedEventHandler);
		///
		///		private void DefaultValuePropertyChangedEventHandler(object sender, ElementPropertyChangedEventArgs e)
		///		{
		///			OptionalField element = e.ModelElement as OptionalField;
		///			
		///			// Do something.
		///		}
		/// </code>
		/// </example>
		internal sealed class DefaultValuePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.Datastructures.OptionalField, string>
		{
			/// <summary>
			/// Default constructor
			/// </summary>
			private DefaultValuePropertyHandler()
				: base()
			{
			}

			/// <summary>
			///  DomainProperty DefaultValue value handler singleton instance.
			///  Use this instance if you need to register an event handler generically to receive property change notification.
			/// </summary>
			public static readonly global::ValraLix.Flow.Datastructures.OptionalField.DefaultValuePropertyHandler Instance = new global::ValraLix.Flow.Datastructures.OptionalField.DefaultValuePropertyHandler();

			/// <summary>
			/// DomainProperty DefaultValue value handler.
			///  Property domain id.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get
				{
					return DefaultValueDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value of the underlying DomainProperty 'DefaultValue' for the specified element.
			/// </summary>
			/// <param name="element">OptionalField instance whose property value is to be retrieved.</param>
			/// <returns>Property value.</returns>
			/// <seealso cref="global::Microsoft.VisualStudio.Modeling.ModelElement.GetValue(global::Microsoft.VisualStudio.Modeling.DomainPropertyInfo)"/>
			/// <seealso cref="SetValue(OptionalField, string)"/>
			/// <seealso cref="global::ValraLix.Flow.Datastructures.OptionalField.DefaultValue"/>
			public sealed override string GetValue(global::ValraLix.Flow.Datastructures.OptionalField element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.defaultValuePropertyStorage;
			}

			/// <summary>
			/// Sets the value of the underlying DomainProperty 'DefaultValue' for the specified element.
			/// </summary>
			/// <param name="element">OptionalField instance whose property value is to be modified.</param>
			/// <param name="newValue">New value to set the property to.</param>
			public sealed override void SetValue(global::ValraLix.Flow.Datastructures.OptionalField element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = GetValue(element);
				// Strings are compared by value here, so setting an equal text raises no change
				// events. A null value and an empty string still count as different.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.defaultValuePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}

		#endregion
		#endregion
		#region Validation methods

		/// <summary>
		/// Validates the DefaultValue according to the current Optional state and the type.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open |
			global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu |
			global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save)]
		private void ValidateDefaultValue(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// A field that is not optional never has its DefaultValue checked, so any text,
			// including an empty one, passes here.
			if (!Optional)
			{
				// Filled values are only validated when setting an optional value. Otherwise the default is considered.
				return;
			}
			// Every data type must have a case below. A value that no case covers reaches the
			// default branch, which throws instead of logging an error.
			switch (this.Type.AsDslType(this.Store))
			{
				case ValraLix.Flow.HardwareDescription.Data.DslDataType.Boolean:
					bool boolResult;
					// bool.TryParse ignores case, so "true" and "FALSE" pass, but "1", "yes" and
					// the empty string fail.
					if (!bool.TryParse(this.DefaultValue, out boolResult))
					{
						string message = string.Format("The Default Value ('{1}') of Field '{0}' is not a boolean value. Please use 'True' or 'False'.", this.Name, this.DefaultValue);
						context.LogError(message,
                            "OptionalField.ValidateDefaultValue",
								this);
					}
					break;
				case ValraLix.Flow.HardwareDescription.Data.DslDataType.Integer:
					int intResult;
					// int.TryParse parses with the current culture and only accepts values from
					// -2147483648 to 2147483647. "2147483648", "0x10" and the empty string fail.
					if (!int.TryParse(this.DefaultValue, out intResult))
					{
						string message = string.Format("The Default Value ('{1}') of Field '{0}' is not a numeric value.", this.Name, this.DefaultValue);
						context.LogError(message,
                            "OptionalField.ValidateDefaultValue",
								this);
					}
					break;
                // Generic fields accept any default text, including an empty one.
                case ValraLix.Flow.HardwareDescription.Data.DslDataType.Generic:
					break;
				// DoubleWord and Void fields are rejected whenever they are optional, whatever
				// their DefaultValue holds.
				case ValraLix.Flow.HardwareDescription.Data.DslDataType.DoubleWord:
				case ValraLix.Flow.HardwareDescription.Data.DslDataType.Void:
					string message2 = string.Format("The Field '{0}' cannot be optional, since of its Data Type.", this.Name);					
					context.LogError(message2,
                            "OptionalField.ValidateDefaultValue",
								this);
					break;
				default:
					// Any other data type ends validation with an exception rather than a logged
					// error.
					throw new ArgumentOutOfRangeException();
			}
		}
		#endregion
	}

	/// <summary>
	/// DomainClass Parameter.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"ValraLix.Flow.Datastructures.Parameter.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("f54d05c7-2ef6-4751-b5f9-583b8c1e1440")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute(@"ValraLix.Flow.Datastructures.Parameter.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	public class Parameter : global::ValraLix.Flow.Datastructures.FieldBase
	{
		#region Constructor, domain class Id

		/// <summary>
		/// Parameter domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xf54d05c7, 0x2ef6, 0x4751, 0xb5, 0xf9, 0x58, 0x3b, 0x8c, 0x1e, 0x14, 0x40);

		/// <summary>
		/// Parameter domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Parameter(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Parameter domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Parameter(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion
		#region Association Relationships

		/// <summary>
		/// Function opposite domain role instance accessor.
		/// This property provides access to the opposite role played by a <see cref="global::ValraLix.Flow.Datastructures.Function"/> instance over the owning domain relationship instance.
		/// </summary>
		/// <seealso cref="FunctionHasParameters.ParameterDomainRoleId"/>
		public virtual global::ValraLix.Flow.Datastructures.Function Function
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// This returns null when the parameter is not linked to a function.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ValraLix.Flow.Datastructures.FunctionHasParameters.ParameterDomainRoleId) as global::ValraLix.Flow.Datastructures.Function;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ValraLix.Flow.Datastructures.FunctionHasParameters.ParameterDomainRoleId, value);
			}
		}

		#endregion
	}

	/// <summary>
	/// DomainClass ReturnValue.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"ValraLix.Flow.Datastructures.ReturnValue.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("02864068-9640-4f0f-bf07-383d55d00b62")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute(@"ValraLix.Flow.Datastructures.ReturnValue.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	public class ReturnValue : global::ValraLix.Flow.Datastructures.OptionalField
	{
		#region Constructor, domain class Id

		/// <summary>
		/// ReturnValue domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x02864068, 0x9640, 0x4f0f, 0xbf, 0x07, 0x38, 0x3d, 0x55, 0xd0, 0x0b, 0x62);

		/// <summary>
		/// ReturnValue domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public ReturnValue(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// ReturnValue domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public ReturnValue(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion
		#region Association Relationships

		/// <summary>
		/// Function opposite domain role instance accessor.
		/// This property provides access to the opposite role played by a <see cref="global::ValraLix.Flow.Datastructures.Function"/> instance over the owning domain relationship instance.
		/// </summary>
		/// <seealso cref="FunctionHasReturnValues.ReturnValueDomainRoleId"/>
		public virtual global::ValraLix.Flow.Datastructures.Function Function
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// This returns null when the return value is not linked to a function.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ValraLix.Flow.Datastructures.FunctionHasReturnValues.ReturnValueDomainRoleId) as global::ValraLix.Flow.Datastructures.Function;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ValraLix.Flow.Datastructures.FunctionHasReturnValues.ReturnValueDomainRoleId, value);
			}
		}

		#endregion
	}
}
