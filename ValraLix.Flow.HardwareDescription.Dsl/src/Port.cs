#pragma warning disable 1591

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// The 'Port' metaclass.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("2d8b8e5d-0c87-43e1-99d2-bd53b3948ffb")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.Port.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.Port.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(global::ValraLix.Dsl.UserRestrictions.RestrictionContext.Diagram, "InitCall", global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictedProperty(global::ValraLix.Dsl.UserRestrictions.RestrictionContext.ModelTree, "InitCall", global::ValraLix.Dsl.UserRestrictions.Restriction.ReadOnly)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictElementMerge(global::ValraLix.Dsl.UserRestrictions.RestrictionContext.Diagram, "Parameter", true)]
	[global::ValraLix.Dsl.UserRestrictions.RestrictElementMerge(global::ValraLix.Dsl.UserRestrictions.RestrictionContext.ModelTree, "Parameter", true)]
	[global::Microsoft.VisualStudio.Modeling.Validation.ValidationState(global::Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[global::System.CLSCompliant(true)]
	public abstract class Port : global::ValraLix.Flow.HardwareDescription.EnableableShapeMappedDomainClass, global::ValraLix.DslTools.IDynamicCanDelete
	{
		#region Constructors, Destructor, Finalizer

		/// <summary>
		/// Initializes a new instance of <see cref="Port"/> instance.
		/// </summary> 
		/// <param name="partition">The partition.</param>
		/// <param name="propertyAssignments">Property assignments.</param>
		protected Port(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion // Constructors, Destructor, Finalizer

		#region MergeRelate

		#region CanMerge

		/// <summary>
		/// Determines whether the user restrictions allow a Parameter to be merged into this element.
		/// </summary>
		private bool CanMergeParameter(global::Microsoft.VisualStudio.Modeling.ProtoElementBase element, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype prototype)
		{
			// Whether a merge is allowed depends only on the user restrictions for "Parameter";
			// neither the element nor the prototype is inspected.
			return global::ValraLix.Dsl.UserRestrictions.UserRestrictionProvider.AllowMerge(this, "Parameter");
		}

		#endregion

		#region Merge Method Overrides

		/// <summary>
		/// Determines whether the given root element can be merged into this element.
		/// </summary>
		/// <param name="rootElement">The root element of the prototype.</param>
		/// <param name="elementGroupPrototype">The prototype to be merged.</param>
		/// <returns>true if the element can be merged, false otherwise.</returns>
		protected override bool CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			// A missing prototype is an error even when rootElement is null.
			if (elementGroupPrototype == null)
			{
				throw new global::System.ArgumentNullException("elementGroupPrototype");
			}

			// With no root element there is nothing to classify, so the decision falls through to
			// the base class.
			if (rootElement != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);

				#region CanMerge Parameter
				// IsDerivedFrom also matches subclasses of Parameter, so they are subject to the
				// same restriction.
				if (domainClass.IsDerivedFrom(ValraLix.Flow.HardwareDescription.Parameter.DomainClassId))
				{
					return this.CanMergeParameter(rootElement, elementGroupPrototype);
				}
				#endregion

			}


			// Any element type that is not a Parameter gets the base class's answer.
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// Add a relationship between the source element and this element.
		/// </summary>
		/// <param name="sourceElement">The source model element.</param>
		/// <param name="elementGroup">Element Group</param>
		protected override void MergeRelate(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}

			#region MergeRelate Parameter
			// A Parameter is embedded by adding it to Parameters, which creates the
			// PortHasParameters link.
			global::ValraLix.Flow.HardwareDescription.Parameter parameter = sourceElement as global::ValraLix.Flow.HardwareDescription.Parameter;
			if (parameter != null)
			{
				this.Parameters.Add(parameter);
			}
			else
			#endregion
			{
				// An extension element is dropped without being related when the top-level
				// transaction's context carries this key; it must be checked on the top-level
				// transaction because a nested one has its own context.
				if (sourceElement is Microsoft.VisualStudio.Modeling.ExtensionElement && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
					return;
				base.MergeRelate(sourceElement, elementGroup);
			}
		}

		/// <summary>
		/// Disconnect this element from the source element.
		/// </summary>
		/// <param name="sourceElement">The source model element.</param>
		protected override void MergeDisconnect(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}

			#region MergeDisconnect Parameter
			global::ValraLix.Flow.HardwareDescription.Parameter parameter = sourceElement as global::ValraLix.Flow.HardwareDescription.Parameter;
			if (parameter != null)
			{
				// Every PortHasParameters link between this port and the parameter is deleted, so
				// duplicate links are removed too.
				foreach (global::Microsoft.VisualStudio.Modeling.ElementLink link in global::ValraLix.Flow.HardwareDescription.PortHasParameters.GetLinks(this, parameter))
				{
					// The two role ids passed to Delete are those of PortHasParameters, the
					// relationship being removed.
					link.Delete(
						global::ValraLix.Flow.HardwareDescription.PortHasParameters.PortDomainRoleId,
						global::ValraLix.Flow.HardwareDescription.PortHasParameters.ParameterDomainRoleId);
				}
			}
			else
			#endregion
			{
				base.MergeDisconnect(sourceElement);
			}
		}
		#endregion

		#endregion MergeRelate

		#region MetaAttributes
		// Metadata
		public static readonly System.Guid DomainClassId = new System.Guid(0x2d8b8e5d, 0x0c87, 0x43e1, 0x99, 0xd2, 0xbd, 0x53, 0xb3, 0x94, 0x8f, 0xfb);

		#endregion
		#region Is, As, Cast
		#endregion
		#region Check for MetaAttribute
		#endregion
		#region Accessor definitions

		/// <summary>
		/// Gets or sets the value of the PortInitCall domain attribute.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.HardwareDescription.Port/InitCall.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.HardwareDescription.Port/InitCall.Category", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.HardwareDescription.Port/InitCall.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("2975daa2-d8ea-44db-b3ad-9ba65a6cb07e")]
		public string InitCall
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// An empty InitCall is the starting value, and CallParameterInit parses it fresh
				// on every read.
				return this.initCallPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The value is set through the handler so that change events and undo work as for
				// other properties; the restriction attributes only make InitCall read-only on the
				// diagram and in the model tree.
				global::ValraLix.Flow.HardwareDescription.Port.InitCallPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// DomainProperty Id for PortInitCall.InitCall.
		/// </summary>
		public static readonly System.Guid InitCallDomainPropertyId = new System.Guid(0x2975daa2, 0xd8ea, 0x44db, 0xb3, 0xad, 0x9b, 0xa6, 0x5a, 0x6c, 0xb0, 0x7e);
		/// <summary>
		/// Describes the property value handler for <see cref="Port.InitCall" />.
		/// </summary>
		internal sealed class InitCallPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.HardwareDescription.Port, string>
		{
			/// <summary>
			/// Private constructor for singleton pattern.
			/// </summary>
			private InitCallPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// Static _instance field for singleton pattern.
			/// </summary>
			public static readonly InitCallPropertyHandler Instance = new InitCallPropertyHandler();

			/// <summary>
			/// Gets the identifier for the corresponding domain property.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::ValraLix.Flow.HardwareDescription.Port.InitCallDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value of the specified domain property for the specified element. Domain attributes should never return null, however they may return an invalid value.
			/// </summary>
			/// <param name="element">The element whose property is being queried.</param>
			/// <returns>The value of the property for the element, which may be invalid (e.g. an uninitialized enumeration value or a string with a null reference).</returns>
			public sealed override string GetValue(global::ValraLix.Flow.HardwareDescription.Port element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.initCallPropertyStorage;

			}
			/// <summary>
			/// Sets the value of the specified domain property on the specified element.
			/// </summary>
			/// <param name="element">The element whose property value is to be set.</param>
			/// <param name="newValue">The requested new value for the property.</param>
			public sealed override void SetValue(global::ValraLix.Flow.HardwareDescription.Port element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = this.GetValue(element);
				// Only a real change of value raises events.
				if (newValue != oldValue)
				{
        			this.ValueChanging(element, oldValue, newValue);
					element.initCallPropertyStorage = newValue;
        			this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		// Starts empty, which ValidateInitCall accepts unless an enabled position or parameters
		// are defined.
		private string initCallPropertyStorage = string.Empty;
		#endregion
		#region Store opposite end accessors

		/// <summary>
		/// Gets the value of the reimplementation of the Parameters role which returns the whole DomainRole collection.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Parameter> Parameters
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The parameters are returned in the order of their PortHasParameters links.
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.Parameter>,global::ValraLix.Flow.HardwareDescription.Parameter>(global::ValraLix.Flow.HardwareDescription.PortHasParameters.PortDomainRoleId);
			}
		}

		#endregion
		#region Validation Code

		/// <summary>
		/// Validates the parameter names to be unique within the port.
		/// </summary>
		/// <param name="context">Context object used to report errors, check for cancellation, etc.</param>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save)]
		private void ValidateParameter(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// Parameter names must be unique within one port; the same name on two different ports
			// is allowed.
			ValraLix.Dsl.ValidationHelper.CheckNameUniqueness<Parameter>(context, this.Parameters, "Port.ValidateParameter", x => x.Name);
		}

		/// <summary>
		/// Validates the input value callout to makes sense.
		/// </summary>
		/// <param name="context">Context object used to report errors, check for cancellation, etc.</param>
		/// <param name="call">The call parameter.</param>
		protected CallParameter ValidateInputOutputCall(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context, CallParameter call)
		{
			// An input or output call may name only a function; either kind of parameter is
			// reported as an error, but the parsed call is still returned to the caller.
			if (call.HasParameter || call.HasEnabledParameter)
			{
				string message = string.Format("The Call Property of {1} '{0}' is invalid. Please provide only the Function Name.", this.Name, this.GetType().Name);
				context.LogError(message, "Port.ValidateInputOutputCall", this);
			}
			return call;
		}

		/// <summary>
		/// Validates the init call to makes sense.
		/// </summary>
		/// <param name="context">Context object used to report errors, check for cancellation, etc.</param>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save)]
		private void ValidateInitCall(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// The property builds a new CallParameter each time it is read, so it is read once
			// here and the local is reused.
			var initCall = this.CallParameterInit;
			if (this is Input || this is Output || this is Event)
			{
				// Because && binds tighter than ||, this reads (enabled without function) or (any
				// parameter). Example: "f" passes, and so does f with an enabled parameter, but
				// any other parameter fails.
				if (initCall.HasEnabledParameter && !initCall.HasFunction || initCall.HasParameter)
				{
					string message = string.Format("The InitCall Property of {1} '{0}' is invalid. You can provide a Function Name or a Function Name and 'enabled' Parameter.", this.Name, this.GetType().Name);
					context.LogError(message, "Port.ValidateInitCall", this);
				}
			}
			// This applies to every port type: an enabled position or any Parameter child needs a
			// function name to attach to.
			if ((initCall.HasEnabledParameter || this.Parameters.Count > 0) && !initCall.HasFunction)
			{
				string message = string.Format("The InitCall Property of {1} '{0}' is invalid. Please provide a Function Name since you have defined an enabled position or parameter for this shape.", this.Name, this.GetType().Name);
				context.LogError(message, "Port.ValidateInitCall", this);
			}
		}

		/// <summary>
		/// Validates the function parameter positions to be unique.
		/// </summary>
		/// <param name="context">Context object used to report errors, check for cancellation, etc.</param>
		/// <param name="callPos">The parameter positions used by the call.</param>
		/// <param name="initPos">The parameter positions used by the init call.</param>
		protected void ValidateFunctionParameterUniqueness(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context, System.Collections.Generic.List<int> callPos, System.Collections.Generic.List<int> initPos)
		{
			// The lists passed in are changed in place: the init positions gain the enabled
			// position and each parameter's position, and both lists lose their zeros and end up
			// sorted.
			initPos.Add(this.CallParameterInit.EnabledParameterPos);
			foreach (var parameter in this.Parameters)
			{
				// Each Parameter adds its own position, so two parameters with the same position
				// show up as a duplicate.
				initPos.Add(parameter.CallParameter.ParameterPos);
			}
			callPos.RemoveAll(x => x == 0);
			// A position of 0 means no parameter is placed, so zeros are removed before the check
			// and never count as gaps.
			initPos.RemoveAll(x => x == 0);
			if (!IsPosListValid(callPos))
			{
				// Only one error is logged per list, however many positions are wrong.
				string message = string.Format("The Call Properties of {1} '{0}' are invalid. Some Function Parameter Positions are used more than once or the Function Parameter are not counting consistently from 1.", this.Name, this.GetType().Name);
				context.LogError(message, "Port.ValidateFunctionParameterUniqueness", this);
			}
			if (!IsPosListValid(initPos))
			{
				string message = string.Format("The Init Call Properties of {1} '{0}' are invalid. Some Function Parameter Positions are used more than once or the Function Parameter are not counting consistently from 1.", this.Name, this.GetType().Name);
				context.LogError(message, "Port.ValidateFunctionParameterUniqueness", this);
			}
		}

		private bool IsPosListValid(System.Collections.Generic.List<int> list)
		{
			// Sorting in place means a caller's list is reordered. After sorting, the list must
			// read exactly 1, 2, ..., n: for example {2,1,3} is valid, {1,1,2} is a duplicate and
			// {1,3} has a gap.
			list.Sort();
			int count = 1;
			foreach (int pos in list)
			{
				if (pos != count)
				{
					// This stops at the first mismatch, which also catches any negative number or
					// a start other than 1.
					return false;
				}
				count++;
			}
			// An empty list is valid.
			return true;
		}

		#region IDynamicCanDelete Members
		/// <summary>
		/// Dynamically allow/prevent deletion.
		/// </summary>
		/// <returns>true if the element can be deleted, false otherwise.</returns>
		public bool CanDelete()
		{
			var restrictionMode = ValraLix.Dsl.UserRestrictions.UserRestrictionProvider.GetRestrictionMode(this.Store);

			// Deletion is allowed under the Original, Hardware and Driver modes; the info modes
			// block it.
			return (restrictionMode == (int)RestrictionMode.Original
				|| restrictionMode == (int)RestrictionMode.Hardware
				|| restrictionMode == (int)RestrictionMode.Driver);
		}
		#endregion
		#endregion Validation Code
        
        /// <summary>
		/// Represents the InitCall as a CallParameter.
		/// </summary>
        public CallParameter CallParameterInit
        {
            get
            {
                // Each read parses InitCall again into a new object, so changes to the returned
                // value are not stored back.
                return new CallParameter(this.InitCall);
            }
        }
	}
}
#pragma warning restore 1591
