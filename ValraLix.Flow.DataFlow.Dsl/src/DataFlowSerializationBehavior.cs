/*
 * Gives the serialization framework its list of serializer types and its XML namespaces for the
 * data flow domain model. DataFlowSerializationBehaviorBase fills two static lists on first access
 * and returns read-only views of them. One list pairs each domain class id with a serializer type,
 * and the other pairs the model's XML namespace with DataFlowDomainModel. Entries from the virtual
 * CustomSerializerTypes are appended after the built-in serializer entries.
 * DataFlowSerializationBehavior is the sealed, lazily created single instance through which the
 * behavior is reached.
 */
namespace ValraLix.Flow.DataFlow
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using Microsoft.VisualStudio.Modeling;
	
	/// <summary>
	/// The serialization behavior for the DataFlow domain model.
	/// </summary>
	public abstract class DataFlowSerializationBehaviorBase : DomainXmlSerializationBehavior
	{
		/// <summary>
		/// XML namespace for the DataFlow domain model.
		/// </summary>
		public const string DomainModelXmlNamespace = "http://schemas.microsoft.com/dsltools/DataFlow";

		/// <summary>
		/// A static field, so all instances share it. AllSerializers fills it on the first call and
		/// nothing here clears it, so CustomSerializerTypes is read only during that first fill and
		/// later changes to its result are not picked up.
		/// </summary>
		private static List<DomainXmlSerializerDirectoryEntry> serializerTypes;
		/// <summary>
		/// Holds the namespace list that AllNamespaces builds on first access; like serializerTypes
		/// it is static and is never reset here.
		/// </summary>
		private static List<DomainXmlSerializerNamespaceEntry> namespaceEntries;
		
		/// <summary>
		/// Creates an instance of DataFlowSerializationBehavior.
		/// </summary>
		protected DataFlowSerializationBehaviorBase()
		{
		}
		/// <summary>
		/// Gets the collection of custom serializers that this serialization behavior supports.
		/// </summary>
		/// <returns>The collection of custom serializers that this serialization behavior supports.</returns>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected virtual ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> CustomSerializerTypes
		{
			[System.Diagnostics.DebuggerStepThrough]
			get 
			{ 
				// AllSerializers treats this null as zero custom serializers; an override can
				// return entries, which are then appended after the built-in ones.
				return null; 
			}
		}
		/// <summary>
		/// Gets the collection of all serializers in this serialization behavior.
		/// </summary>
		/// <returns>A read-only collection of serializer types.</returns>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public override System.Collections.ObjectModel.ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers
		{
			// Builds the shared list on the first call, then returns a read-only wrapper over it,
			// through which callers cannot change the list.
			get
			{
				// There is a small race condition here that may result in duplicated serializer type
				// entries. In this case, duplicates would be harmless, and the overhead of locking
				// appears to outweigh the slight possibility of duplicates. 
				if (DataFlowSerializationBehavior.serializerTypes == null)
				{
					// Collect serializer types contributed by other DSL packages
					ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> serializerTypes = this.CustomSerializerTypes;
					// This local holds only the custom entries and hides the static field of the
					// same name, which is why the static list is always reached through the class
					// name in this getter. A null collection counts as zero.
					int customSerializersCount = serializerTypes == null ? 0 : serializerTypes.Count;
					
					// Construct a list of serializers defined by this behavior
					DataFlowSerializationBehavior.serializerTypes = new List<DomainXmlSerializerDirectoryEntry>(57 + customSerializersCount);
					// Each entry pairs a class's DomainClassId with the type of its serializer; a
					// type is registered here, not a serializer instance.
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DataFlowModel.DomainClassId, typeof(DataFlowModelSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(FlowElement.DomainClassId, typeof(FlowElementSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(TriggerFlow.DomainClassId, typeof(TriggerFlowSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ProgramFlow.DomainClassId, typeof(ProgramFlowSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(MasterTrigger.DomainClassId, typeof(MasterTriggerSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Input.DomainClassId, typeof(InputSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Output.DomainClassId, typeof(OutputSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(InputEvent.DomainClassId, typeof(InputEventSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(OutputEvent.DomainClassId, typeof(OutputEventSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Variable.DomainClassId, typeof(VariableSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Record.DomainClassId, typeof(RecordSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(FunctionCall.DomainClassId, typeof(FunctionCallSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(FunctionReturn.DomainClassId, typeof(FunctionReturnSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DefinitionBase.DomainClassId, typeof(DefinitionBaseSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Field.DomainClassId, typeof(FieldSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(FieldedDefinitionBase.DomainClassId, typeof(FieldedDefinitionBaseSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(TransformationBase.DomainClassId, typeof(TransformationBaseSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Operation.DomainClassId, typeof(OperationSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(FlowBase.DomainClassId, typeof(FlowBaseSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(OptionalbleField.DomainClassId, typeof(OptionalbleFieldSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Formula.DomainClassId, typeof(FormulaSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CodeBlock.DomainClassId, typeof(CodeBlockSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CodeBlockFieldBase.DomainClassId, typeof(CodeBlockFieldBaseSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CodeBlockInputField.DomainClassId, typeof(CodeBlockInputFieldSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CodeBlockOutputField.DomainClassId, typeof(CodeBlockOutputFieldSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(FieldBase.DomainClassId, typeof(FieldBaseSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Comment.DomainClassId, typeof(CommentSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(OptionalbleFieldWithDefault.DomainClassId, typeof(OptionalbleFieldWithDefaultSerializer)));
					// Classes such as DataFlowModelHasTriggerFlow are registered exactly like the
					// classes above; the list draws no distinction between kinds of domain class.
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DataFlowModelHasTriggerFlow.DomainClassId, typeof(DataFlowModelHasTriggerFlowSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DataFlowModelHasProgramFlow.DomainClassId, typeof(DataFlowModelHasProgramFlowSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(FieldedDefinitionBaseHasFields.DomainClassId, typeof(FieldedDefinitionBaseHasFieldsSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(FlowElementReferencesTargetFlowElements.DomainClassId, typeof(FlowElementReferencesTargetFlowElementsSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(FlowBaseHasFlowElements.DomainClassId, typeof(FlowBaseHasFlowElementsSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(FunctionCallReferencesFunctionReturn.DomainClassId, typeof(FunctionCallReferencesFunctionReturnSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CodeBlockHasInputs.DomainClassId, typeof(CodeBlockHasInputsSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CodeBlockHasOutputs.DomainClassId, typeof(CodeBlockHasOutputsSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DataFlowModelHasComments.DomainClassId, typeof(DataFlowModelHasCommentsSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CommentReferencesFlowElements.DomainClassId, typeof(CommentReferencesFlowElementsSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(TriggerSwimLane.DomainClassId, typeof(TriggerSwimLaneSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ProgramSwimLane.DomainClassId, typeof(ProgramSwimLaneSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(BaseCompartmentShape.DomainClassId, typeof(BaseCompartmentShapeSerializer)));
					// Here and in several later entries, a class whose name ends in Base is paired
					// with a serializer named without that suffix. The class id used is the Base
					// class's, so a lookup by FunctionReturnShapeBase's id yields
					// FunctionReturnShapeSerializer.
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(FunctionReturnShapeBase.DomainClassId, typeof(FunctionReturnShapeSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(FunctionCallShapeBase.DomainClassId, typeof(FunctionCallShapeSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(RecordShape.DomainClassId, typeof(RecordShapeSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(OutputEventShape.DomainClassId, typeof(OutputEventShapeSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(InputEventShape.DomainClassId, typeof(InputEventShapeSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(InputShape.DomainClassId, typeof(InputShapeSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(OutputShapeBase.DomainClassId, typeof(OutputShapeSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(VariableShape.DomainClassId, typeof(VariableShapeSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(OperatorShape.DomainClassId, typeof(OperatorShapeSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(FormulaShapeBase.DomainClassId, typeof(FormulaShapeSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CodeBlockShape.DomainClassId, typeof(CodeBlockShapeSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CommentShapeBase.DomainClassId, typeof(CommentShapeSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(MasterTriggerShape.DomainClassId, typeof(MasterTriggerShapeSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ConnectorBase.DomainClassId, typeof(ConnectorSerializer)));
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CommentConnector.DomainClassId, typeof(CommentConnectorSerializer)));
					// Ties the diagram class id to DataFlowDiagramSerializer, whose
					// TryCreateInstance and lookup tables fetch serializers by domain class id.
					DataFlowSerializationBehavior.serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DataFlowDiagram.DomainClassId, typeof(DataFlowDiagramSerializer)));
					if (customSerializersCount > 0)
					{
						// Adds the local collection of custom entries, not the static list itself,
						// so the custom serializers follow all 57 built-in entries.
						DataFlowSerializationBehavior.serializerTypes.AddRange(serializerTypes);
					}
				}
				// AsReadOnly is called on every access, so each caller gets a new wrapper around
				// the same shared list.
				return DataFlowSerializationBehavior.serializerTypes.AsReadOnly();
			}
		}
		/// <summary>
		/// Gets the collection of all namespaces supported by this serialization behavior.
		/// </summary>
		/// <returns>The read-only collection of namespaces supported.</returns>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public override System.Collections.ObjectModel.ReadOnlyCollection<DomainXmlSerializerNamespaceEntry> AllNamespaces
		{
			get
			{
				// Created only once, and it holds only this single entry pairing
				// DomainModelXmlNamespace with DataFlowDomainModel, so AllNamespaces returns one
				// namespace.
				if (DataFlowSerializationBehavior.namespaceEntries == null)
				{
					DataFlowSerializationBehavior.namespaceEntries = new List<DomainXmlSerializerNamespaceEntry>();
					DataFlowSerializationBehavior.namespaceEntries.Add(new DomainXmlSerializerNamespaceEntry(DataFlowSerializationBehavior.DomainModelXmlNamespace, typeof(DataFlowDomainModel)));
				}
				return DataFlowSerializationBehavior.namespaceEntries.AsReadOnly();
			}
		}
	}
    /// <summary>
    /// The serialization behavior for the DataFlow domain model.
    /// </summary>
    /// <remarks>
    /// This class implements the singleton pattern for convenience.
    /// </remarks>
    public sealed class DataFlowSerializationBehavior : DataFlowSerializationBehaviorBase
	{
		/// <summary>
		/// The single shared behavior, created on the first read of Instance and kept in this
		/// static field afterwards.
		/// </summary>
		private static DataFlowSerializationBehavior instance;
		
		/// <summary>
		/// Returns an instance of DataFlowSerializationBehavior.
		/// </summary>
		/// <returns>An instance of DataFlowSerializationBehavior.</returns>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public static DataFlowSerializationBehavior Instance 
		{
			get 
			{
				// The constructor is private and the class is sealed, so within this code this
				// getter is the only way to obtain a DataFlowSerializationBehavior.
				if (DataFlowSerializationBehavior.instance == null) 
					DataFlowSerializationBehavior.instance = new DataFlowSerializationBehavior();
				return DataFlowSerializationBehavior.instance;
			}
		}
		
		/// <summary>
		/// Initializes a new DataFlowSerializationBehavior instance.
		/// </summary>
		private DataFlowSerializationBehavior() 
			: base() 
		{
		}
	}
}
