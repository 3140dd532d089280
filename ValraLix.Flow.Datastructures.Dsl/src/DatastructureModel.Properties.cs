using Microsoft.VisualStudio.Modeling;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling.Design;

namespace ValraLix.Flow.Datastructures
{
	#region DatastructureModel domain class
	[DomainObjectId("ff0d0579-9207-4370-a343-f9121cd4bf63")]
	[global::Microsoft.VisualStudio.Modeling.Validation.ValidationState(global::Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[CLSCompliant(true)]
	[DomainModelOwner(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModel.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModel.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	public partial class DatastructureModel : ModelElement
	{
		#region DatastructureModel domain properties

		/// <summary>
		/// DomainProperty Id for DatastructureModel.Version.
		/// </summary>
		public static readonly Guid VersionDomainPropertyId = new Guid(0x0fcd8d68, 0xc3ce, 0x4764, 0xb3, 0x1d, 0x7c, 0xe3, 0xf9, 0x96, 0xcf, 0xe3);

		/// <summary>
		/// Starts at 1 to match DefaultValue(1); the property is read-only and hidden in the
		/// property grid.
		/// </summary>
		private int versionPropertyStorage = 1;

		/// <summary>
		/// Gets or sets the value of the Version domain property.
		/// </summary>
		[DomainObjectId("0fcd8d68-c3ce-4764-b31d-7ce3f996cfe3")]
		[DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModel/Version.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[Browsable(false)]
		[DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModel/Version.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[ReadOnly(true)]
		[DefaultValue(1)]
		public int Version
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.versionPropertyStorage;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Goes through the handler, not the field, so the store sees the change, records
				// it for undo and raises change events.
				VersionPropertyHandler.Instance.SetValue(this, value);
			}
		}

		internal sealed partial class VersionPropertyHandler : DomainPropertyValueHandler<DatastructureModel, int>
		{
			private VersionPropertyHandler()
			{
			}

			/// <summary>
			/// Gets the Id of the Version domain property.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					return DatastructureModel.VersionDomainPropertyId;
				}
			}

			/// <summary>
			/// Returns the value of the Version domain property for the specified DatastructureModel instance.
			/// </summary>
			/// <param name="element">The element on which to get the property value.</param>
			/// <returns>Property value.</returns>
			public sealed override int GetValue(DatastructureModel element)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				return element.versionPropertyStorage;
			}

			/// <summary>
			/// Sets the value of the Version domain property for the specified DatastructureModel instance.
			/// </summary>
			/// <param name="element">The element on which to set the property value.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(DatastructureModel element, int newValue)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				// Equal values are skipped, so assigning the same version twice neither raises
				// events nor adds an undo entry.
				int oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					// Changing must come before the write and Changed after it; handlers of the
					// first see the old value, handlers of the second the new one.
					this.ValueChanging(element, oldValue, newValue);
					element.versionPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			public static readonly VersionPropertyHandler Instance = new VersionPropertyHandler();
		}
		
		/// <summary>
		/// DomainProperty Id for DatastructureModel.Description.
		/// </summary>
		public static readonly Guid DescriptionDomainPropertyId = new Guid(0xe7380732, 0x9e60, 0x4165, 0xa3, 0xf6, 0x16, 0x32, 0xf0, 0x01, 0x17, 0x8d);

		/// <summary>
		/// Starts empty rather than null, so readers of a new model never get null.
		/// </summary>
		private string descriptionPropertyStorage = string.Empty;

		/// <summary>
		/// Gets or sets the value of the Description domain property.
		/// </summary>
		[DomainObjectId("e7380732-9e60-4165-a3f6-1632f001178d")]
		[DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModel/Description.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[CategoryResource("ValraLix.Flow.Datastructures.DatastructureModel/Description.Category", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModel/Description.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public string Description
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.descriptionPropertyStorage;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				DescriptionPropertyHandler.Instance.SetValue(this, value);
			}
		}

		internal sealed partial class DescriptionPropertyHandler : DomainPropertyValueHandler<DatastructureModel, string>
		{
			private DescriptionPropertyHandler()
			{
			}

			/// <summary>
			/// Gets the Id of the Description domain property.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					return DatastructureModel.DescriptionDomainPropertyId;
				}
			}

			/// <summary>
			/// Returns the value of the Description domain property for the specified DatastructureModel instance.
			/// </summary>
			/// <param name="element">The element on which to get the property value.</param>
			/// <returns>Property value.</returns>
			public sealed override string GetValue(DatastructureModel element)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				return element.descriptionPropertyStorage;
			}

			/// <summary>
			/// Sets the value of the Description domain property for the specified DatastructureModel instance.
			/// </summary>
			/// <param name="element">The element on which to set the property value.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(DatastructureModel element, string newValue)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				// String equality here is ordinal and by value, so writing the same text again
				// raises no events.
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
		/// DomainProperty Id for DatastructureModel.Guid.
		/// </summary>
		public static readonly Guid GuidDomainPropertyId = new Guid(0x0b3f9090, 0x0865, 0x42cf, 0xa5, 0xea, 0x84, 0xc4, 0x47, 0xb5, 0x5f, 0xa4);

		/// <summary>
		/// Left empty until the constructor assigns a fresh value.
		/// </summary>
		private Guid guidPropertyStorage;

		/// <summary>
		/// Gets or sets the value of the Guid domain property.
		/// </summary>
		[DomainObjectId("0b3f9090-0865-42cf-a5ea-84c447b55fa4")]
		[DisplayNameResource("ValraLix.Flow.Datastructures.DatastructureModel/Guid.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[CategoryResource("ValraLix.Flow.Datastructures.DatastructureModel/Guid.Category", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[Browsable(false)]
		[DescriptionResource("ValraLix.Flow.Datastructures.DatastructureModel/Guid.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		public Guid Guid
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.guidPropertyStorage;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				GuidPropertyHandler.Instance.SetValue(this, value);
			}
		}

		internal sealed partial class GuidPropertyHandler : DomainPropertyValueHandler<DatastructureModel, Guid>
		{
			private GuidPropertyHandler()
			{
			}

			/// <summary>
			/// Gets the Id of the Guid domain property.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					return DatastructureModel.GuidDomainPropertyId;
				}
			}

			/// <summary>
			/// Returns the value of the Guid domain property for the specified DatastructureModel instance.
			/// </summary>
			/// <param name="element">The element on which to get the property value.</param>
			/// <returns>Property value.</returns>
			public sealed override Guid GetValue(DatastructureModel element)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				return element.guidPropertyStorage;
			}

			/// <summary>
			/// Sets the value of the Guid domain property for the specified DatastructureModel instance.
			/// </summary>
			/// <param name="element">The element on which to set the property value.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(DatastructureModel element, Guid newValue)
			{
				if (element == null)
				{
					throw new System.ArgumentNullException("element");
				}
				Guid oldValue = this.GetValue(element);
				// An equal Guid is skipped, so no events fire and no undo entry is added.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.guidPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			public static readonly GuidPropertyHandler Instance = new GuidPropertyHandler();
		}
		
		#endregion

		#region DatastructureModel domain roles
		#region DatastructureModel DomainRole Variables

		/// <summary>
		/// Gets LinkedElementCollection&lt;Variable&gt; wrapper, which targets many Variable elements.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<Variable> Variables
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Live view over DatastructureModelHasVariables links; adding or removing through
				// it creates or deletes the links.
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<Variable>, Variable>(DatastructureModelHasVariables.DatastructureModelDomainRoleId);
			}
		}

		#endregion

		#region DatastructureModel DomainRole WithEvents

		/// <summary>
		/// Gets LinkedElementCollection&lt;OutputEvent&gt; wrapper for role WithEvents, which targets many OutputEvent elements.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<OutputEvent> OutputEvents
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<OutputEvent>, OutputEvent>(DatastructureModelHasOutputEvents.DatastructureModelDomainRoleId);
			}
		}

		#endregion

		#region DatastructureModel DomainRole WithFunctions

		/// <summary>
		/// Gets LinkedElementCollection&lt;Function&gt; wrapper for role WithFunctions, which targets many Function elements.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<Function> Functions
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<Function>, Function>(DatastructureModelHasFunctions.DatastructureModelDomainRoleId);
			}
		}

		#endregion

		#region DatastructureModel DomainRole WithRecords

		/// <summary>
		/// Gets LinkedElementCollection&lt;Record&gt; wrapper for role WithRecords, which targets many Record elements.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<Record> Records
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<Record>, Record>(DatastructureModelHasRecords.DatastructureModelDomainRoleId);
			}
		}

		#endregion

		#region DatastructureModel DomainRole WithComments

		/// <summary>
		/// Gets LinkedElementCollection&lt;Comment&gt; wrapper for role WithComments, which targets many Comment elements.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<Comment> Comments
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<Comment>, Comment>(DatastructureModelHasComments.DatastructureModelDomainRoleId);
			}
		}

		#endregion

		#endregion

		#region Merge / Disconnect merging directives

		/// <summary>
		/// Returns whether the sourceElement can be merged into this element. 
		/// </summary>
		/// <param name="rootElement">Root element performing merging.</param>
		/// <param name="elementGroupPrototype">Describes the elements that will be merged.</param>
		protected override bool CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			// A null prototype is a caller error; a null root element is allowed and falls through
			// to the base decision.
			if (elementGroupPrototype == null)
			{
				throw new ArgumentNullException("elementGroupPrototype");
			}
			if (rootElement != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo sourceElementDomainClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// IsDerivedFrom also accepts subclasses, so subtypes of these five child kinds can
				// be dropped onto the model too.
				if (sourceElementDomainClass.IsDerivedFrom(global::ValraLix.Flow.Datastructures.Function.DomainClassId))
				{
					return true;
				}
				if (sourceElementDomainClass.IsDerivedFrom(global::ValraLix.Flow.Datastructures.OutputEvent.DomainClassId))
				{
					return true;
				}
				if (sourceElementDomainClass.IsDerivedFrom(global::ValraLix.Flow.Datastructures.Variable.DomainClassId))
				{
					return true;
				}
				if (sourceElementDomainClass.IsDerivedFrom(global::ValraLix.Flow.Datastructures.Record.DomainClassId))
				{
					return true;
				}
				if (sourceElementDomainClass.IsDerivedFrom(global::ValraLix.Flow.Datastructures.Comment.DomainClassId))
				{
					return true;
				}
			}
			// Any other class is left to the base rule, which may still accept or refuse it.
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// Called by sourceElement's partition when a role is being merged.
		/// </summary>
		/// <param name="sourceElement">ModelElement being merged.</param>
		protected override void MergeRelate(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			// Each child kind is tried in the same order as in CanMerge; an element matching an
			// earlier type never reaches a later branch.
			global::ValraLix.Flow.Datastructures.Function sourceFunction = sourceElement as global::ValraLix.Flow.Datastructures.Function;
			if (sourceFunction != null)
			{
				// Adding to the role collection creates the embedding link, making the model the
				// parent of the merged element.
				Functions.Add(sourceFunction);
			}
			else
			{
				global::ValraLix.Flow.Datastructures.OutputEvent sourceOutputEvent = sourceElement as global::ValraLix.Flow.Datastructures.OutputEvent;
				if (sourceOutputEvent != null)
				{
					OutputEvents.Add(sourceOutputEvent);
				}
				else
				{
					global::ValraLix.Flow.Datastructures.Variable sourceVariable = sourceElement as global::ValraLix.Flow.Datastructures.Variable;
					if (sourceVariable != null)
					{
						Variables.Add(sourceVariable);
					}
					else
					{
						global::ValraLix.Flow.Datastructures.Record sourceRecord = sourceElement as global::ValraLix.Flow.Datastructures.Record;
						if (sourceRecord != null)
						{
							Records.Add(sourceRecord);
						}
						else
						{
							global::ValraLix.Flow.Datastructures.Comment sourceComment = sourceElement as global::ValraLix.Flow.Datastructures.Comment;
							if (sourceComment != null)
							{
								Comments.Add(sourceComment);
							}
							else
							{
								// Extension elements get special handling: when the top-level
								// transaction carries this context key, the merge is skipped and
								// no link is created.
								if (sourceElement is global::Microsoft.VisualStudio.Modeling.ExtensionElement)
								{
									// Assumes a transaction is open; merging always runs inside
									// one, so CurrentTransaction is not null here.
									var topLevelContext = sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context;
									var contextDict = topLevelContext.ContextInfo;
									// Only the key's presence counts; its value is never read.
									if(contextDict.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
									{
										return;
									}
								}

								// Elements of no known child kind, and extension elements without
								// the key, go to the base behaviour.
								base.MergeRelate(sourceElement, elementGroup);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Disconnects the sourceElement from this element.
		/// </summary>
		/// <param name="sourceElement">ModelElement being merged.</param>
		protected override void MergeDisconnect(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			// Disconnect tests the same five kinds in the same order as MergeRelate, so each child
			// is unlinked from the role it was merged into.
			global::ValraLix.Flow.Datastructures.Function sourceFunction = sourceElement as global::ValraLix.Flow.Datastructures.Function;
			if (sourceFunction != null)
			{
				// There is a standard method on deleted parent for deleting outgoing links,
				// so delete the ones representing the target on other end of the link.
				foreach (global::ValraLix.Flow.Datastructures.DatastructureModelHasFunctions link in DatastructureModelHasFunctions.GetLinks(this, sourceFunction))
				{
					global::Microsoft.VisualStudio.Modeling.ElementLink elementLink = link as global::Microsoft.VisualStudio.Modeling.ElementLink;
					// Passing both role Ids deletes only the link and not the element at either
					// end, so the disconnected child survives and can be merged elsewhere.
					elementLink.Delete(DatastructureModelHasFunctions.DatastructureModelDomainRoleId, DatastructureModelHasFunctions.FunctionDomainRoleId);
				}
			}
			else
			{
				global::ValraLix.Flow.Datastructures.OutputEvent sourceOutputEvent = sourceElement as global::ValraLix.Flow.Datastructures.OutputEvent;
				if (sourceOutputEvent != null)
				{
					// There is a standard method on deleted parent for deleting outgoing links,
					// so delete the ones representing the target on other end of the link.
					foreach (global::ValraLix.Flow.Datastructures.DatastructureModelHasOutputEvents link in DatastructureModelHasOutputEvents.GetLinks(this, sourceOutputEvent))
					{
						global::Microsoft.VisualStudio.Modeling.ElementLink elementLink = link as global::Microsoft.VisualStudio.Modeling.ElementLink;
						elementLink.Delete(DatastructureModelHasOutputEvents.DatastructureModelDomainRoleId, DatastructureModelHasOutputEvents.OutputEventDomainRoleId);
					}
				}
				else
				{
					global::ValraLix.Flow.Datastructures.Variable sourceVariable = sourceElement as global::ValraLix.Flow.Datastructures.Variable;
					if (sourceVariable != null)
					{
						// There is a standard method on deleted parent for deleting outgoing links,
						// so delete the ones representing the target on other end of the link.
						foreach (global::ValraLix.Flow.Datastructures.DatastructureModelHasVariables link in DatastructureModelHasVariables.GetLinks(this, sourceVariable))
						{
							global::Microsoft.VisualStudio.Modeling.ElementLink elementLink = link as global::Microsoft.VisualStudio.Modeling.ElementLink;
							elementLink.Delete(DatastructureModelHasVariables.DatastructureModelDomainRoleId, DatastructureModelHasVariables.VariableDomainRoleId);
						}
					}
					else
					{
						global::ValraLix.Flow.Datastructures.Record sourceRecord = sourceElement as global::ValraLix.Flow.Datastructures.Record;
						if (sourceRecord != null)
						{
							// There is a standard method on deleted parent for deleting outgoing links,
							// so delete the ones representing the target on other end of the link.
							foreach (global::ValraLix.Flow.Datastructures.DatastructureModelHasRecords link in DatastructureModelHasRecords.GetLinks(this, sourceRecord))
							{
								global::Microsoft.VisualStudio.Modeling.ElementLink elementLink = link as global::Microsoft.VisualStudio.Modeling.ElementLink;
								elementLink.Delete(DatastructureModelHasRecords.DatastructureModelDomainRoleId, DatastructureModelHasRecords.RecordDomainRoleId);
							}
						}
						else
						{
							global::ValraLix.Flow.Datastructures.Comment sourceComment = sourceElement as global::ValraLix.Flow.Datastructures.Comment;
							if (sourceComment != null)
							{
								// There is a standard method on deleted parent for deleting outgoing links,
								// so delete the ones representing the target on other end of the link.
								foreach (global::ValraLix.Flow.Datastructures.DatastructureModelHasComments link in DatastructureModelHasComments.GetLinks(this, sourceComment))
								{
									global::Microsoft.VisualStudio.Modeling.ElementLink elementLink = link as global::Microsoft.VisualStudio.Modeling.ElementLink;
									elementLink.Delete(DatastructureModelHasComments.DatastructureModelDomainRoleId, DatastructureModelHasComments.CommentDomainRoleId);
								}
							}
							else base.MergeDisconnect(sourceElement);
						}
					}
				}
			}
		}
		#endregion

		#region Constructor, domain class Id

		/// <summary>
		/// DatastructureModel domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xff0d0579, 0x9207, 0x4370, 0xa3, 0x43, 0xf9, 0x12, 0x1c, 0xd4, 0xbf, 0x63);

		/// <summary>
		/// Initializes a new instance of <see cref="DatastructureModel"/>.
		/// </summary>
		/// <param name="partition">Partition where DatastructureModel is to be created.</param>
		/// <param name="propertyAssignments">New element property assignments.</param>
		[System.Diagnostics.DebuggerStepThrough]
		public DatastructureModel(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
			// Each new model gets a fresh Guid; during a file load the serializer may then
			// overwrite it with the stored value.
			Guid = System.Guid.NewGuid();
		}
		#endregion
	}
	#endregion
}
