/*
 * The root of a data flow diagram on the Visual Studio Modeling SDK: DataFlowModel holds a single
 * TriggerFlow and a single ProgramFlow through embedding links, plus any number of Comments.
 * Validation methods run on open, save and menu validation. They check that both flows exist, that
 * input events agree between the flows, that CodeBlock names are unique and that monikers are
 * unambiguous. Priority and Description keep their values in private fields, but their setters go
 * through singleton handlers so the store sees each change. The merge overrides decide what may be
 * dropped or pasted onto the model, and create or remove the matching links. TransformationBase is
 * an abstract FlowElement subclass with only its class id and constructor.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;

namespace ValraLix.Flow.DataFlow
{
	#region DataFlowModel domain class

	/// <summary>
	/// DomainClass DataFlowModel.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.Validation.ValidationState(global::Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("0a913dd9-bbc5-4c05-a24f-412a819a0207")]
    [global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.DataFlowModel.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
    [global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.DataFlowModel.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[global::System.CLSCompliant(true)]
	public class DataFlowModel : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constructors, domain class Id
		/// <summary>
		/// DataFlowModel domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x0a913dd9, 0xbbc5, 0x4c05, 0xa2, 0x4f, 0x41, 0x2a, 0x81, 0x9a, 0x02, 0x07);
		/// <summary>
		/// DataFlowModel domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public DataFlowModel(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(global::ValraLix.Flow.DataFlow.DataFlowModel.DomainClassId) : null), propertyAssignments)
		{
		}

		/// <summary>
		/// DataFlowModel domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public DataFlowModel(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Shared storage
		/// <summary>
		/// A plain CLR field rather than a domain property: writes through DataTypes go through no
		/// value handler and raise no store change notifications.
		/// </summary>
		private string[] dataTypes;
		#endregion
		#region GeneratedValidationMethods
		#region Validation Methods
		/// <summary>
		/// Checks that the trigger flow and the data flow exist.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod( global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateModelBasics(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// A single error covers the case where either flow link is missing or both are;
			// ValidateDataFlowModelMultiplicity below reports each missing link separately as
			// well.
			if (TriggerFlow == null || ProgramFlow == null)
				context.LogError("Trigger and Data Flow must not be null.", "DataFlowModel.ValidateModelBasics", this);
		}
		#endregion
		/// <summary>
		/// Enforces the event rules. The ProgramFlow may hold at most one InputEvent. If it holds
		/// exactly one, the TriggerFlow may hold at most one, and if the TriggerFlow also holds
		/// one, both must carry the same Guid. Example: the ProgramFlow holds event A and the
		/// TriggerFlow holds A and B, so the second error is logged against all three elements.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateEvents(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// The count is taken once, but the OfType queries below are run again each time they
			// are enumerated.
			int count = ProgramFlow.FlowElements.OfType<InputEvent>().Count();

			String message;
			// Every event in the ProgramFlow is passed to LogError so that each offending element
			// is marked. Because the next branch needs a count of exactly one, the TriggerFlow
			// checks are skipped in this case.
			if(count > 1)
			{
				message = "Only one event is allowed in the Data Flow.";
				context.LogError(message, "DataFlowModel.ValidateEvents", ProgramFlow.FlowElements.OfType<InputEvent>().ToArray());
			}

			// With no event in the ProgramFlow, the TriggerFlow may hold any number of events and
			// nothing is logged.
			if(count == 1)
			{
				int activationAreaCount = TriggerFlow.FlowElements.OfType<InputEvent>().Count();
				if(activationAreaCount > 1)
				{
					message = "When using events in the Data Flow only one event is allowed it the Trgger Flow.";

					// Both sets are joined so that every event involved in the conflict, from
					// either flow, is attached to the one error.
					IEnumerable<InputEvent> events = ProgramFlow.FlowElements.OfType<InputEvent>().Concat(TriggerFlow.FlowElements.OfType<InputEvent>());
		
					context.LogError(message, "DataFlowModel.ValidateEvents", events.ToArray() );
				}
				// A TriggerFlow with no events passes; only a single event on each side is
				// compared.
				if(activationAreaCount == 1)
				{
					InputEvent ev1 = TriggerFlow.FlowElements.OfType<InputEvent>().First();
					InputEvent ev2 = ProgramFlow.FlowElements.OfType<InputEvent>().First();

					// The check compares the Guid property of the two events, not the element
					// references. Two distinct InputEvent elements with equal Guid values pass,
					// and the same Guid is what makes them count as the same event.
					if(!ev1.Guid.Equals(ev2.Guid))
					{
						message = "The Event in the Acitvation area and Data Flow must be the same Event.";
						context.LogError(message, "DataFlowModel.ValidateEvents", ev1, ev2);
					}
				}
			}
		}

		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateCodeblockNames(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// The search covers every CodeBlock in this element's partition, not only those inside
			// the two flows, so names must be unique across the whole partition.
			var elements = this.Partition.ElementDirectory.FindElements(CodeBlock.DomainClassId);
			
			// Each CodeBlock is keyed by its Name, and "Platform.ValidateCodeblockNames" is passed
			// as the error code for any report.
			ValraLix.Dsl.ValidationHelper.CheckNameUniqueness<CodeBlock>(context, elements.Cast<CodeBlock>(), "Platform.ValidateCodeblockNames", r => r.Name);
		}

		/// <summary>
		/// Checks that the mandatory TriggerFlow and ProgramFlow links exist.
		/// </summary>
		/// <param name="context">Validation context</param>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateDataFlowModelMultiplicity(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// Each role is checked on its own, so a model missing both links gets two DSL0001
			// errors, one naming TriggerFlow and one naming ProgramFlow.
			if (this.TriggerFlow == null)
			{
				// The "MinimumMultiplicityMissingLink" resource string is formatted with the class
				// name, an empty string and the missing role name, using the current UI culture.
				context.LogViolation(global::Microsoft.VisualStudio.Modeling.Validation.ViolationType.Error,
					string.Format(global::System.Globalization.CultureInfo.CurrentCulture,
						global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("MinimumMultiplicityMissingLink"),
						"DataFlowModel",
						"",
						"TriggerFlow"),
					"DSL0001", this);
			}
			// Same check and message format as above, for the ProgramFlow role.
			if (this.ProgramFlow == null)
			{
				context.LogViolation(global::Microsoft.VisualStudio.Modeling.Validation.ViolationType.Error,
					string.Format(global::System.Globalization.CultureInfo.CurrentCulture,
						global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("MinimumMultiplicityMissingLink"),
						"DataFlowModel",
						"",
						"ProgramFlow"),
					"DSL0001", this);
			}
		}

		/// <summary>
		/// Returns and stores the very array reference with no copy, so callers that change its
		/// elements change the model's array.
		/// </summary>
		public string[] DataTypes { get { return dataTypes; } set { dataTypes = value; } }
		#endregion
		#region Monikers
		/// <summary>
		/// Reports ambiguous monikers of the elements in the store.
		/// </summary>
		/// <param name="context">Validation context</param>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Load)]
		private void ValidateMonikerAmbiguity(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			if (Store.InSerializationTransaction)
			{
				// Our element may not be connected yet. ProcessAddedElement is
				// called in element.OnDeserializationComplete, which happens later
				// in the load process.
				return;
			}
		
			// Collect all known moniker resolvers. We need to reset all of them when
			// we're done processing elements.
			global::System.Collections.Generic.IDictionary<global::System.Guid, global::Microsoft.VisualStudio.Modeling.IMonikerResolver> resolvers = global::ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.GetMonikerResolvers(Store);
		
			// Traverse all elements to find elements with domain model the same as our moniker resolver.
			foreach (global::Microsoft.VisualStudio.Modeling.ModelElement element in Store.ElementDirectory.AllElements)
			{
				// Try to find a moniker resolver for this element
				global::System.Guid domainModelId = element.GetDomainClass().DomainModel.Id;
				// Resolvers are keyed by domain model id. Elements from domain models that have no
				// entry, or a null entry, are skipped.
				global::Microsoft.VisualStudio.Modeling.IMonikerResolver resolver = null;
				if (resolvers.TryGetValue(domainModelId, out resolver) && resolver != null)
				{
					// Simple moniker resolvers don't store monikers for every element, so we may not have
					// found anything. React to this element if we have to.
					global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver simpleResolver = resolver as global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver;
					// Only SimpleMonikerResolver instances are fed elements here; any other
					// resolver type is left alone for this element.
					if (simpleResolver != null)
					{
						try
						{
							// Registering the element's moniker throws AmbiguousMonikerException
							// when another element already holds it. The catch logs the error and
							// lets the loop go on, so every duplicate in the store is reported in
							// one pass and the error names both clashing elements.
							simpleResolver.ProcessAddedElement(element);
						}
						catch (global::Microsoft.VisualStudio.Modeling.AmbiguousMonikerException exception)
						{
							// Notify the user of the ambiguous moniker.
							context.LogError(
								string.Format(global::System.Globalization.CultureInfo.CurrentCulture, global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("AmbiguousMoniker"), exception.Moniker, global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetElementName(element), global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetElementName(exception.Element)),
								"AmbiguousMoniker",
								this, exception.Element);
						}
					}
				}
			}
		
			// Reset all resolvers, since we're done with them now.
			foreach (global::Microsoft.VisualStudio.Modeling.IMonikerResolver resolver in resolvers.Values)
			{
				// Each resolver is cast again because only SimpleMonikerResolver exposes Reset;
				// resolvers of other types are left unchanged.
				global::Microsoft.VisualStudio.Modeling.IMonikerResolver monikerResolver = resolver;
				global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver simpleMonikerResolver = monikerResolver as global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver;
				if (simpleMonikerResolver != null) simpleMonikerResolver.Reset();
			}
			// Empties the dictionary obtained from GetMonikerResolvers once every resolver in it
			// has been reset.
			resolvers.Clear();
		}
		#endregion

		#region CustomPropertyHandler
		#region PriorityPropertyHandler
		#region Declarations
		/// <summary>
		/// Domain Property Priority for DomainClass DataFlowModel.
		/// </summary>
		public static readonly global::System.Guid PriorityDomainPropertyId = new global::System.Guid(0x6bbd62f7, 0x35a5, 0x4098, 0xa2, 0xf5, 0x51, 0xcf, 0xd3, 0xf8, 0xe6, 0xaf);
		/// <summary>
		/// PriorityPropertyHandler.
		/// </summary>
		internal sealed class PriorityPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.DataFlowModel, int>
		{
			/// <summary>
			/// A private constructor, so the static Instance is the only handler object and the
			/// property setter always goes through it.
			/// </summary>
			private PriorityPropertyHandler()
			{
			}
			/// <summary>
			/// Gets the Id of the property this handler is attached to.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return PriorityDomainPropertyId; }
			}
			#region Getter
			/// <summary>
			/// Get property Priority for DomainClass DataFlowModel.
			/// </summary>
			/// <param name="element">Instance of DataFlowModel which owns this property.</param>
			/// <returns>Property Priority value.</returns>
			public sealed override int GetValue(global::ValraLix.Flow.DataFlow.DataFlowModel element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// Reads the backing field directly; the element argument must not be null.
				return element.priorityPropertyStorage;
			}
			#endregion
			#region Setter
			/// <summary>
			/// Change property Priority for DomainClass DataFlowModel.
			/// </summary>
			/// <param name="element">Instance of DataFlowModel which owns this property.</param>
			/// <param name="newValue">New value of Priority.</param>
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.DataFlowModel element, int newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// The old value is read first so that an unchanged value can be skipped.
				int oldValue = GetValue(element);
				// Setting an equal value writes nothing and raises no notification. Example:
				// Priority 1 set to 1 does nothing, while 1 set to 3 calls ValueChanging(1, 3),
				// writes 3, then calls ValueChanged(1, 3).
				if (newValue != oldValue)
				{
					// ValueChanging has to run before the field is written and ValueChanged after
					// it, so the store can capture both the old and the new value for the change.
					ValueChanging(element, oldValue, newValue);
					element.priorityPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion
			/// <summary>
			/// The shared handler instance that the Priority property setter calls.
			/// </summary>
			public static readonly global::ValraLix.Flow.DataFlow.DataFlowModel.PriorityPropertyHandler Instance = new global::ValraLix.Flow.DataFlow.DataFlowModel.PriorityPropertyHandler();
		}
		#endregion
		#endregion
		#region DescriptionPropertyHandler
		#region Declarations
		/// <summary>
		/// Domain Property Description for DomainClass DataFlowModel.
		/// </summary>
		public static readonly global::System.Guid DescriptionDomainPropertyId = new global::System.Guid(0xc1fd2ad6, 0x1cfb, 0x4d59, 0x88, 0x6a, 0x6d, 0xe7, 0x4a, 0x6e, 0x71, 0xed);
		/// <summary>
		/// DescriptionPropertyHandler.
		/// </summary>
		internal sealed class DescriptionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.DataFlow.DataFlowModel, string>
		{
			/// <summary>
			/// A private constructor, as with the Priority handler; only Instance is used.
			/// </summary>
			private DescriptionPropertyHandler()
			{
			}
			/// <summary>
			/// Gets the Id of the property this handler is attached to.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return DescriptionDomainPropertyId; }
			}
			#region Getter
			/// <summary>
			/// Get property Description for DomainClass DataFlowModel.
			/// </summary>
			/// <param name="element">Instance of DataFlowModel which owns this property.</param>
			/// <returns>Property Description value.</returns>
			public sealed override string GetValue(global::ValraLix.Flow.DataFlow.DataFlowModel element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.descriptionPropertyStorage;
			}
			#endregion
			#region Setter
			/// <summary>
			/// Change property Description for DomainClass DataFlowModel.
			/// </summary>
			/// <param name="element">Instance of DataFlowModel which owns this property.</param>
			/// <param name="newValue">New value of Description.</param>
			public sealed override void SetValue(global::ValraLix.Flow.DataFlow.DataFlowModel element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = GetValue(element);
				// C# string inequality compares text, so assigning equal text raises no
				// notification. Null and the empty default are different values, so assigning null
				// to a fresh element does count as a change.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					element.descriptionPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion
			/// <summary>
			/// The shared handler instance that the Description property setter calls.
			/// </summary>
			public static readonly global::ValraLix.Flow.DataFlow.DataFlowModel.DescriptionPropertyHandler Instance = new global::ValraLix.Flow.DataFlow.DataFlowModel.DescriptionPropertyHandler();
		}
		#endregion
		#endregion
		#endregion

		#region Properties
		/// <summary>
		/// Starts at 1, which matches the DefaultValue(1) attribute on Priority.
		/// </summary>
		private int priorityPropertyStorage = 1;
		
		/// <summary>
		/// Domain Property Priority for domain class DataFlowModel.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("6bbd62f7-35a5-4098-a2f5-51cfd3f8e6af")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.DataFlowModel/Priority.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue(1)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.DataFlowModel/Priority.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public int Priority
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The getter bypasses the handler and reads storage directly; only writes need the
				// change notifications.
				return this.priorityPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routes the write through the handler so that equal values are ignored and
				// changes are announced to the store.
				global::ValraLix.Flow.DataFlow.DataFlowModel.PriorityPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Starts as the empty string; Description carries no DefaultValue attribute.
		/// </summary>
		private string descriptionPropertyStorage = string.Empty;
		
		/// <summary>
		/// Domain Property Description for domain class DataFlowModel.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("c1fd2ad6-1cfb-4d59-886a-6de74a6e71ed")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("ValraLix.Flow.DataFlow.DataFlowModel/Description.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.DataFlowModel/Description.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.DataFlowModel/Description.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		public string Description
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.descriptionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Same path as Priority: the handler compares, notifies and then stores.
				global::ValraLix.Flow.DataFlow.DataFlowModel.DescriptionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region Association accessors
		/// <summary>
		/// The owned element in the TriggerFlow role.
		/// </summary>
		public virtual global::ValraLix.Flow.DataFlow.TriggerFlow TriggerFlow
		{
			// Finds the element linked through this model's role in DataFlowModelHasTriggerFlow.
			// The as cast yields null when there is no link.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow.DataFlowModelDomainRoleId) as global::ValraLix.Flow.DataFlow.TriggerFlow; }
			// Sets the single element at the far end of the DataFlowModelHasTriggerFlow link from
			// this model's role; MergeRelate uses this to attach a merged TriggerFlow.
			[global::System.Diagnostics.DebuggerStepThrough]
			set { global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow.DataFlowModelDomainRoleId, value); }
		}

		/// <summary>
		/// The owned element in the ProgramFlow role.
		/// </summary>
		public virtual global::ValraLix.Flow.DataFlow.ProgramFlow ProgramFlow
		{
			// Like TriggerFlow, but through the DataFlowModelHasProgramFlow relationship; null
			// when no ProgramFlow is linked.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.DataFlowModelDomainRoleId) as global::ValraLix.Flow.DataFlow.ProgramFlow; }
			// Sets the linked ProgramFlow; MergeRelate uses this when a ProgramFlow is merged in.
			[global::System.Diagnostics.DebuggerStepThrough]
			set { global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.DataFlowModelDomainRoleId, value); }
		}

		/// <summary>
		/// Collection wrapper for the optional 1-* relationship targets.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.DataFlow.Comment> Comments
		{
			// A collection of the Comments linked by DataFlowModelHasComments; MergeRelate adds
			// merged comments through it.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.DataFlow.Comment>, global::ValraLix.Flow.DataFlow.Comment>(global::ValraLix.Flow.DataFlow.DataFlowModelHasComments.DataFlowModelDomainRoleId); }
		}
		#endregion
		#region Merging
		/// <summary>
		/// Called when a new element is about to be merged into this element.
		/// </summary>
		/// <param name="rootElement">The root element being merged in.</param>
		/// <param name="elementGroupPrototype">Prototype of what is being merged in.</param>
		/// <returns>Whether the merge can proceed or not</returns>
		protected override bool CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			// A null prototype throws. A null rootElement skips the class checks and leaves the
			// decision to the base class.
			if (elementGroupPrototype == null) throw new global::System.ArgumentNullException("elementGroupPrototype");
			if (rootElement != null)
			{
				// IsDerivedFrom means subclasses of ProgramFlow, TriggerFlow and Comment are
				// handled by the same branches as the classes themselves.
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				if (classInfo.IsDerivedFrom(global::ValraLix.Flow.DataFlow.ProgramFlow.DomainClassId))
				{
					// Deny if ProgramFlow already exists
					if (ProgramFlow != null)
					{
						// A model that already has a ProgramFlow refuses a second one. Dropping a
						// ProgramFlow onto an empty slot returns true instead.
						return false;
					}
					else
					{
						return true;
					}
				}
				else if (classInfo.IsDerivedFrom(global::ValraLix.Flow.DataFlow.TriggerFlow.DomainClassId))
				{
					// Deny if TriggerFlow already exists
					if (TriggerFlow != null)
					{
						// Same one-only rule for TriggerFlow: refused once a TriggerFlow is
						// linked.
						return false;
					}
					else
					{
						return true;
					}
				}
				else if (classInfo.IsDerivedFrom(global::ValraLix.Flow.DataFlow.Comment.DomainClassId))
				{
					// Comments are accepted without limit, matching the collection in Comments.
					return true;
				}
			}
			// Any other class is accepted or refused by the base implementation.
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// Connects an element that is merged in to this element.
		/// </summary>
		/// <param name="sourceElement">The element being merged in.</param>
		/// <param name="elementGroup">Other elements merged in as a group.</param>
		protected override void MergeRelate(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			// The type tests below run in the same order as in CanMerge: ProgramFlow, then
			// TriggerFlow, then Comment.
			if (sourceElement == null) throw new global::System.ArgumentNullException("sourceElement");
			global::ValraLix.Flow.DataFlow.ProgramFlow programFlow;
			global::ValraLix.Flow.DataFlow.TriggerFlow triggerFlow;
			global::ValraLix.Flow.DataFlow.Comment comment;
			if (null != (programFlow = sourceElement as global::ValraLix.Flow.DataFlow.ProgramFlow))
			{
				// Assigning the property creates the DataFlowModelHasProgramFlow link; CanMerge
				// has already refused a merge when a ProgramFlow was present.
				this.ProgramFlow = programFlow;
			}
			else if (null != (triggerFlow = sourceElement as global::ValraLix.Flow.DataFlow.TriggerFlow))
			{
				this.TriggerFlow = triggerFlow;
			}
			else if (null != (comment = sourceElement as global::ValraLix.Flow.DataFlow.Comment))
			{
				// Adding to the collection creates a DataFlowModelHasComments link.
				this.Comments.Add(comment);
			}
			else
			{
				// Extension elements are not connected when the current top-level transaction's
				// context holds the key below; the method returns without calling the base class.
				global::Microsoft.VisualStudio.Modeling.ExtensionElement extensionElement = sourceElement as global::Microsoft.VisualStudio.Modeling.ExtensionElement;
				const string cachedElementInNewDomainModelTag = "{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}";
				// Reads CurrentTransaction, so this branch runs inside an open transaction, as
				// merges do.
				if (extensionElement != null && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey(cachedElementInNewDomainModelTag))
				{
					return;
				}
		
				// The default implementation will call DeserializeRelatedElement
				base.MergeRelate(sourceElement, elementGroup);
			}
		}

		/// <summary>
		/// Disconnect the specified element from the model.
		/// </summary>
		/// <param name="sourceElement">Element to be disconnected.</param>
		protected override void MergeDisconnect(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			// The reverse of MergeRelate: it deletes the link between this model and the element,
			// checking types in the same order.
			if (sourceElement == null) throw new global::System.ArgumentNullException("sourceElement");
			global::ValraLix.Flow.DataFlow.ProgramFlow programFlow;
			global::ValraLix.Flow.DataFlow.TriggerFlow triggerFlow;
			global::ValraLix.Flow.DataFlow.Comment comment;
			if (null != (programFlow = sourceElement as global::ValraLix.Flow.DataFlow.ProgramFlow))
			{
				{
					// GetLinks returns only the links between this model and this exact
					// ProgramFlow. Both role ids are passed to Delete so the delete does not
					// spread to either end: the link goes, but the model and the flow remain.
					foreach (global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow link in global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.GetLinks(this, programFlow))
					{
						global::Microsoft.VisualStudio.Modeling.ElementLink elementLink = link;
						elementLink.Delete(global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.DataFlowModelDomainRoleId, global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.ProgramFlowDomainRoleId);
					}
				}
			}
			else if (null != (triggerFlow = sourceElement as global::ValraLix.Flow.DataFlow.TriggerFlow))
			{
				{
					// Same removal for the TriggerFlow link, again keeping both ends.
					foreach (global::ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow link in global::ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow.GetLinks(this, triggerFlow))
					{
						global::Microsoft.VisualStudio.Modeling.ElementLink elementLink = link;
						elementLink.Delete(global::ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow.DataFlowModelDomainRoleId, global::ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow.TriggerFlowDomainRoleId);
					}
				}
			}
			else if (null != (comment = sourceElement as global::ValraLix.Flow.DataFlow.Comment))
			{
				{
					// Removes only the link to this one comment; the comment element itself is
					// kept.
					foreach (global::ValraLix.Flow.DataFlow.DataFlowModelHasComments link in global::ValraLix.Flow.DataFlow.DataFlowModelHasComments.GetLinks(this, comment))
					{
						global::Microsoft.VisualStudio.Modeling.ElementLink elementLink = link;
						elementLink.Delete(global::ValraLix.Flow.DataFlow.DataFlowModelHasComments.DataFlowModelDomainRoleId, global::ValraLix.Flow.DataFlow.DataFlowModelHasComments.CommentDomainRoleId);
					}
				}
			}
			else
				base.MergeDisconnect(sourceElement);
		}
		#endregion
	}
	#endregion
	#region TransformationBase domain class

	/// <summary>
	/// DomainClass TransformationBase.
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.DataFlow.TransformationBase.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("a8ce5c5e-4977-4bf6-84e2-9d8df0a2d652")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.DataFlow.TransformationBase.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	public abstract class TransformationBase : global::ValraLix.Flow.DataFlow.FlowElement
	{
		#region Constructors, domain class Id
		/// <summary>
		/// TransformationBase domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xa8ce5c5e, 0x4977, 0x4bf6, 0x84, 0xe2, 0x9d, 0x8d, 0xf0, 0xa2, 0xd6, 0x52);
		/// <summary>
		/// TransformationBase domain class constructor.
		/// </summary>
		protected TransformationBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
