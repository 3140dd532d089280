/*
 * Registers the data flow language with a Visual Studio Modeling SDK store. It lists every domain
 * class, relationship, diagram element and rule type, along with the domain properties and roles,
 * and it acts as the factory that turns a requested Type into a new element or link. The framework
 * reads the Get… methods to build its metadata, then calls CreateElement and CreateElementLink.
 * Those two methods map a Type to an integer id through lazily built static dictionaries and then
 * switch on that id. The type maps, the resource manager and the copy and delete closure filters
 * are all static and created on first use, so every instance shares them. Constructing the model
 * starts serialization setup for the store, and a second partial declaration appends two custom
 * rule types to the generated type list.
 */
namespace ValraLix.Flow.DataFlow
{
	#region DataFlowDomainModel domain definition

	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.DataFlow.DataFlowDomainModel.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.DataFlow.DataFlowDomainModel.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DependsOnDomainModelAttribute(typeof(global::Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel))]
	[Microsoft.VisualStudio.Modeling.DependsOnDomainModelAttribute(typeof(global::Microsoft.VisualStudio.Modeling.CoreDomainModel))]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("28d60a3d-4026-419e-9785-f11800e50737")]
	[global::System.CLSCompliant(true)]
	public partial class DataFlowDomainModel : global::Microsoft.VisualStudio.Modeling.DomainModel
	{
		#region Constructor, domain model Id
		/// <summary>
		/// DataFlowDomainModel domain model Id.
		/// </summary>
		public static readonly System.Guid DomainModelId = new System.Guid(0x28d60a3d, 0x4026, 0x419e, 0x97, 0x85, 0xf1, 0x18, 0x00, 0xe5, 0x07, 0x37);

		/// <summary>
		/// The base name for the <see cref="SingletonResourceManager"/> resources.
		/// </summary>
		public const string ResourceBaseName = "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx";
		/// <summary>
		/// DataFlowDomainModel domain model constructor.
		/// </summary>
		public DataFlowDomainModel(global::Microsoft.VisualStudio.Modeling.Store store)
			: base(store, DomainModelId)
		{
			// This runs after the base constructor has registered the model with the store under
			// DomainModelId. The work goes to the shared DataFlowSerializationHelper instance, so
			// each DataFlowDomainModel constructed on a store repeats that helper's setup for the
			// same store.
			this.InitializeSerialization(store);
		}

		/// <summary>
		/// Returns the DataFlowDomainModel domain model type list.
		/// </summary>
		protected sealed override global::System.Type[] GetGeneratedDomainModelTypes()
		{
			// The array is sized to exactly its 65 entries, indices 0 to 64. Domain classes sit at
			// 0–27, relationships at 28–37, the diagram, connectors, swimlanes and shapes at
			// 38–56, and rule types at 57–64. To add a type, grow the size and fill the new index.
			// A size larger than the entries leaves null slots, and a smaller one throws
			// IndexOutOfRangeException on the first assignment past the end.
			global::System.Type[] types = new global::System.Type[65];
			// Positions in this list are independent of the ids in createElementMap. Formula, for
			// example, sits at index 20 here but has id 15 in CreateElement, so each list must be
			// edited on its own.
			types[0] = typeof(global::ValraLix.Flow.DataFlow.DataFlowModel);
			// FlowElement, DefinitionBase, FieldedDefinitionBase, TransformationBase, FlowBase,
			// CodeBlockFieldBase and FieldBase are registered here but have no entry in
			// createElementMap. Asking CreateElement for any of them therefore ends in an
			// ArgumentException.
			types[1] = typeof(global::ValraLix.Flow.DataFlow.FlowElement);
			types[2] = typeof(global::ValraLix.Flow.DataFlow.TriggerFlow);
			types[3] = typeof(global::ValraLix.Flow.DataFlow.ProgramFlow);
			types[4] = typeof(global::ValraLix.Flow.DataFlow.MasterTrigger);
			types[5] = typeof(global::ValraLix.Flow.DataFlow.Input);
			types[6] = typeof(global::ValraLix.Flow.DataFlow.Output);
			types[7] = typeof(global::ValraLix.Flow.DataFlow.InputEvent);
			types[8] = typeof(global::ValraLix.Flow.DataFlow.OutputEvent);
			types[9] = typeof(global::ValraLix.Flow.DataFlow.Variable);
			types[10] = typeof(global::ValraLix.Flow.DataFlow.Record);
			types[11] = typeof(global::ValraLix.Flow.DataFlow.FunctionCall);
			types[12] = typeof(global::ValraLix.Flow.DataFlow.FunctionReturn);
			types[13] = typeof(global::ValraLix.Flow.DataFlow.DefinitionBase);
			types[14] = typeof(global::ValraLix.Flow.DataFlow.Field);
			types[15] = typeof(global::ValraLix.Flow.DataFlow.FieldedDefinitionBase);
			types[16] = typeof(global::ValraLix.Flow.DataFlow.TransformationBase);
			types[17] = typeof(global::ValraLix.Flow.DataFlow.Operation);
			types[18] = typeof(global::ValraLix.Flow.DataFlow.FlowBase);
			types[19] = typeof(global::ValraLix.Flow.DataFlow.OptionalbleField);
			types[20] = typeof(global::ValraLix.Flow.DataFlow.Formula);
			types[21] = typeof(global::ValraLix.Flow.DataFlow.CodeBlock);
			types[22] = typeof(global::ValraLix.Flow.DataFlow.CodeBlockFieldBase);
			types[23] = typeof(global::ValraLix.Flow.DataFlow.CodeBlockInputField);
			types[24] = typeof(global::ValraLix.Flow.DataFlow.CodeBlockOutputField);
			types[25] = typeof(global::ValraLix.Flow.DataFlow.FieldBase);
			types[26] = typeof(global::ValraLix.Flow.DataFlow.Comment);
			types[27] = typeof(global::ValraLix.Flow.DataFlow.OptionalbleFieldWithDefault);
			// Relationships 28–37 appear in the same order as the role pairs in
			// GetGeneratedDomainRoles and the ids in createElementLinkMap. The relationship at
			// index 28 + n has link id n; for example, CodeBlockHasInputs at 34 has id 6.
			types[28] = typeof(global::ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow);
			types[29] = typeof(global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow);
			types[30] = typeof(global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields);
			types[31] = typeof(global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements);
			types[32] = typeof(global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements);
			types[33] = typeof(global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn);
			types[34] = typeof(global::ValraLix.Flow.DataFlow.CodeBlockHasInputs);
			types[35] = typeof(global::ValraLix.Flow.DataFlow.CodeBlockHasOutputs);
			types[36] = typeof(global::ValraLix.Flow.DataFlow.DataFlowModelHasComments);
			types[37] = typeof(global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements);
			// Diagram-side types 38–56 keep the same relative order as ids 21–39 in
			// createElementMap, so type index i corresponds to id i − 17. FormulaShape at 45 has
			// id 28, and CodeBlockShape at 56 has id 39.
			types[38] = typeof(global::ValraLix.Flow.DataFlow.DataFlowDiagram);
			types[39] = typeof(global::ValraLix.Flow.DataFlow.Connector);
			types[40] = typeof(global::ValraLix.Flow.DataFlow.CommentConnector);
			types[41] = typeof(global::ValraLix.Flow.DataFlow.TriggerSwimLane);
			types[42] = typeof(global::ValraLix.Flow.DataFlow.ProgramSwimLane);
			types[43] = typeof(global::ValraLix.Flow.DataFlow.VariableShape);
			types[44] = typeof(global::ValraLix.Flow.DataFlow.OperatorShape);
			types[45] = typeof(global::ValraLix.Flow.DataFlow.FormulaShape);
			types[46] = typeof(global::ValraLix.Flow.DataFlow.CommentShape);
			types[47] = typeof(global::ValraLix.Flow.DataFlow.MasterTriggerShape);
			types[48] = typeof(global::ValraLix.Flow.DataFlow.BaseCompartmentShape);
			types[49] = typeof(global::ValraLix.Flow.DataFlow.FunctionReturnShape);
			types[50] = typeof(global::ValraLix.Flow.DataFlow.FunctionCallShape);
			types[51] = typeof(global::ValraLix.Flow.DataFlow.RecordShape);
			types[52] = typeof(global::ValraLix.Flow.DataFlow.OutputEventShape);
			types[53] = typeof(global::ValraLix.Flow.DataFlow.InputEventShape);
			types[54] = typeof(global::ValraLix.Flow.DataFlow.InputShape);
			types[55] = typeof(global::ValraLix.Flow.DataFlow.OutputShape);
			types[56] = typeof(global::ValraLix.Flow.DataFlow.CodeBlockShape);
			// These eight rule types are the same set that EnableDiagramRules and
			// DisableDiagramRules switch on and off. A rule added here is only toggled by those
			// helpers if it is also added to both of their lists.
			types[57] = typeof(global::ValraLix.Flow.DataFlow.FixUpDiagram);
			types[58] = typeof(global::ValraLix.Flow.DataFlow.DecoratorPropertyChanged);
			types[59] = typeof(global::ValraLix.Flow.DataFlow.ConnectorRolePlayerChanged);
			types[60] = typeof(global::ValraLix.Flow.DataFlow.CompartmentItemAddRule);
			types[61] = typeof(global::ValraLix.Flow.DataFlow.CompartmentItemDeleteRule);
			types[62] = typeof(global::ValraLix.Flow.DataFlow.CompartmentItemRolePlayerChangeRule);
			types[63] = typeof(global::ValraLix.Flow.DataFlow.CompartmentItemRolePlayerPositionChangeRule);
			types[64] = typeof(global::ValraLix.Flow.DataFlow.CompartmentItemChangeRule);
			return types;
		}
		#endregion

		#region Domain properties
		/// <summary>
		/// Returns the DataFlowDomainModel domain property list.
		/// </summary>
		protected sealed override global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo[] GetGeneratedDomainProperties()
		{
			// Sized to exactly 41 entries. Each entry ties together an owning type, the property
			// name, the static Guid id read from that type and the handler type that reads and
			// writes the value. Entries are grouped by owner in the same order as the type list;
			// for example, Variable's six properties occupy indices 5–10.
			global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo[] propertyInfos = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo[41];
			// Several owners register a property of the same name with separate ids, such as
			// DataFlowModel.Description at 1, DefinitionBase.Description at 17 and
			// Field.Description at 21. Each id is a distinct property, and the shared name does
			// not link them.
			propertyInfos[0] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.DataFlowModel), "Priority", global::ValraLix.Flow.DataFlow.DataFlowModel.PriorityDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.DataFlowModel.PriorityPropertyHandler));
			propertyInfos[1] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.DataFlowModel), "Description", global::ValraLix.Flow.DataFlow.DataFlowModel.DescriptionDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.DataFlowModel.DescriptionPropertyHandler));
			propertyInfos[2] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.InputEvent), "Parameter", global::ValraLix.Flow.DataFlow.InputEvent.ParameterDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.InputEvent.ParameterPropertyHandler));
			propertyInfos[3] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.OutputEvent), "ExternalVisible", global::ValraLix.Flow.DataFlow.OutputEvent.ExternalVisibleDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.OutputEvent.ExternalVisiblePropertyHandler));
			// OutputEvent, FunctionCall and FunctionReturn each register their own ExternalVisible
			// and InternalRecordId pair, at 3–4, 12–13 and 14–15. Each pair has its own ids and
			// handlers, so changing one class's pair leaves the others untouched.
			propertyInfos[4] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.OutputEvent), "InternalRecordId", global::ValraLix.Flow.DataFlow.OutputEvent.InternalRecordIdDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.OutputEvent.InternalRecordIdPropertyHandler));
			propertyInfos[5] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.Variable), "Type", global::ValraLix.Flow.DataFlow.Variable.TypeDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.Variable.TypePropertyHandler));
			propertyInfos[6] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.Variable), "ExternalVisible", global::ValraLix.Flow.DataFlow.Variable.ExternalVisibleDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.Variable.ExternalVisiblePropertyHandler));
			propertyInfos[7] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.Variable), "ExternalWritable", global::ValraLix.Flow.DataFlow.Variable.ExternalWritableDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.Variable.ExternalWritablePropertyHandler));
			propertyInfos[8] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.Variable), "FromHardwareDescription", global::ValraLix.Flow.DataFlow.Variable.FromHardwareDescriptionDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.Variable.FromHardwareDescriptionPropertyHandler));
			propertyInfos[9] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.Variable), "Readable", global::ValraLix.Flow.DataFlow.Variable.ReadableDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.Variable.ReadablePropertyHandler));
			propertyInfos[10] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.Variable), "Writable", global::ValraLix.Flow.DataFlow.Variable.WritableDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.Variable.WritablePropertyHandler));
			propertyInfos[11] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.Record), "RecordId", global::ValraLix.Flow.DataFlow.Record.RecordIdDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.Record.RecordIdPropertyHandler));
			propertyInfos[12] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.FunctionCall), "ExternalVisible", global::ValraLix.Flow.DataFlow.FunctionCall.ExternalVisibleDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.FunctionCall.ExternalVisiblePropertyHandler));
			propertyInfos[13] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.FunctionCall), "InternalRecordId", global::ValraLix.Flow.DataFlow.FunctionCall.InternalRecordIdDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.FunctionCall.InternalRecordIdPropertyHandler));
			propertyInfos[14] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.FunctionReturn), "ExternalVisible", global::ValraLix.Flow.DataFlow.FunctionReturn.ExternalVisibleDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.FunctionReturn.ExternalVisiblePropertyHandler));
			propertyInfos[15] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.FunctionReturn), "InternalRecordId", global::ValraLix.Flow.DataFlow.FunctionReturn.InternalRecordIdDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.FunctionReturn.InternalRecordIdPropertyHandler));
			propertyInfos[16] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.DefinitionBase), "Name", global::ValraLix.Flow.DataFlow.DefinitionBase.NameDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.DefinitionBase.NamePropertyHandler));
			propertyInfos[17] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.DefinitionBase), "Description", global::ValraLix.Flow.DataFlow.DefinitionBase.DescriptionDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.DefinitionBase.DescriptionPropertyHandler));
			propertyInfos[18] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.DefinitionBase), "Guid", global::ValraLix.Flow.DataFlow.DefinitionBase.GuidDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.DefinitionBase.GuidPropertyHandler));
			propertyInfos[19] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.Field), "Type", global::ValraLix.Flow.DataFlow.Field.TypeDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.Field.TypePropertyHandler));
			propertyInfos[20] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.Field), "Name", global::ValraLix.Flow.DataFlow.Field.NameDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.Field.NamePropertyHandler));
			propertyInfos[21] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.Field), "Description", global::ValraLix.Flow.DataFlow.Field.DescriptionDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.Field.DescriptionPropertyHandler));
			propertyInfos[22] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.Field), "StringLength", global::ValraLix.Flow.DataFlow.Field.StringLengthDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.Field.StringLengthPropertyHandler));
			propertyInfos[23] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.Operation), "Kind", global::ValraLix.Flow.DataFlow.Operation.KindDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.Operation.KindPropertyHandler));
			propertyInfos[24] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.Operation), "Text", global::ValraLix.Flow.DataFlow.Operation.TextDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.Operation.TextPropertyHandler));
			propertyInfos[25] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.OptionalbleField), "Optional", global::ValraLix.Flow.DataFlow.OptionalbleField.OptionalDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.OptionalbleField.OptionalPropertyHandler));
			propertyInfos[26] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.Formula), "FormulaText", global::ValraLix.Flow.DataFlow.Formula.FormulaTextDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.Formula.FormulaTextPropertyHandler));
			propertyInfos[27] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.Formula), "Type", global::ValraLix.Flow.DataFlow.Formula.TypeDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.Formula.TypePropertyHandler));
			propertyInfos[28] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.CodeBlock), "Name", global::ValraLix.Flow.DataFlow.CodeBlock.NameDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.CodeBlock.NamePropertyHandler));
			propertyInfos[29] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.CodeBlock), "Description", global::ValraLix.Flow.DataFlow.CodeBlock.DescriptionDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.CodeBlock.DescriptionPropertyHandler));
			propertyInfos[30] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.CodeBlockFieldBase), "Name", global::ValraLix.Flow.DataFlow.CodeBlockFieldBase.NameDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.CodeBlockFieldBase.NamePropertyHandler));
			propertyInfos[31] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.CodeBlockFieldBase), "Description", global::ValraLix.Flow.DataFlow.CodeBlockFieldBase.DescriptionDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.CodeBlockFieldBase.DescriptionPropertyHandler));
			propertyInfos[32] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.CodeBlockFieldBase), "Type", global::ValraLix.Flow.DataFlow.CodeBlockFieldBase.TypeDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.CodeBlockFieldBase.TypePropertyHandler));
			propertyInfos[33] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.FieldBase), "Guid", global::ValraLix.Flow.DataFlow.FieldBase.GuidDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.FieldBase.GuidPropertyHandler));
			propertyInfos[34] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.Comment), "Text", global::ValraLix.Flow.DataFlow.Comment.TextDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.Comment.TextPropertyHandler));
			propertyInfos[35] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.OptionalbleFieldWithDefault), "DefaultValue", global::ValraLix.Flow.DataFlow.OptionalbleFieldWithDefault.DefaultValueDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.OptionalbleFieldWithDefault.DefaultValuePropertyHandler));
			// Entries 36–39 belong to the FlowElementReferencesTargetFlowElements relationship
			// rather than to an element class. SourceEntry, TargetEntry, TargetAnnotation and Type
			// are therefore stored on each link between two flow elements, not on either end.
			propertyInfos[36] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements), "SourceEntry", global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.SourceEntryDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.SourceEntryPropertyHandler));
			propertyInfos[37] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements), "TargetEntry", global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.TargetEntryDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.TargetEntryPropertyHandler));
			propertyInfos[38] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements), "TargetAnnotation", global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.TargetAnnotationDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.TargetAnnotationPropertyHandler));
			propertyInfos[39] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements), "Type", global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.TypeDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.TypePropertyHandler));
			// The owning type given is Connector, while the id and handler are read through
			// ConnectorBase. A change to this property's id or handler has to be made where
			// ConnectorBase exposes them, not on Connector.
			propertyInfos[40] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(global::ValraLix.Flow.DataFlow.Connector), "TargetAnnotationVisible", global::ValraLix.Flow.DataFlow.ConnectorBase.TargetAnnotationVisibleDomainPropertyId, typeof(global::ValraLix.Flow.DataFlow.ConnectorBase.TargetAnnotationVisiblePropertyHandler));
			return propertyInfos;
		}
		#endregion

		#region Domain roles
		/// <summary>
		/// Returns the DataFlowDomainModel domain role list.
		/// </summary>
		protected sealed override global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo[] GetGeneratedDomainRoles()
		{
			// Holds twenty entries, two for each of the ten relationships. Each pair lists the
			// source role first and the target role second, each named after its player; for
			// example, index 6 is SourceFlowElement and index 7 is TargetFlowElement for
			// FlowElementReferencesTargetFlowElements. A new relationship needs both of its roles
			// here as well as an id in createElementLinkMap.
			global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo[] rolePlayerInfos = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo[20];
			// The role name DataFlowModel occurs in three relationships, at indices 0, 2 and 16.
			// Each occurrence takes its own DataFlowModelDomainRoleId from its relationship class,
			// so the string name alone does not identify a role.
			rolePlayerInfos[0] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow), "DataFlowModel", global::ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow.DataFlowModelDomainRoleId);
			rolePlayerInfos[1] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow), "TriggerFlow", global::ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow.TriggerFlowDomainRoleId);
			rolePlayerInfos[2] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow), "DataFlowModel", global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.DataFlowModelDomainRoleId);
			rolePlayerInfos[3] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow), "ProgramFlow", global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow.ProgramFlowDomainRoleId);
			rolePlayerInfos[4] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields), "FieldedDefinitionBase", global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.FieldedDefinitionBaseDomainRoleId);
			rolePlayerInfos[5] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields), "Field", global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields.FieldDomainRoleId);
			rolePlayerInfos[6] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements), "SourceFlowElement", global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.SourceFlowElementDomainRoleId);
			rolePlayerInfos[7] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements), "TargetFlowElement", global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.TargetFlowElementDomainRoleId);
			rolePlayerInfos[8] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements), "FlowBase", global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowBaseDomainRoleId);
			rolePlayerInfos[9] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements), "FlowElement", global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements.FlowElementDomainRoleId);
			rolePlayerInfos[10] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn), "FunctionCall", global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.FunctionCallDomainRoleId);
			rolePlayerInfos[11] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn), "FunctionReturn", global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn.FunctionReturnDomainRoleId);
			rolePlayerInfos[12] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.CodeBlockHasInputs), "CodeBlock", global::ValraLix.Flow.DataFlow.CodeBlockHasInputs.CodeBlockDomainRoleId);
			rolePlayerInfos[13] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.CodeBlockHasInputs), "CodeBlockInputField", global::ValraLix.Flow.DataFlow.CodeBlockHasInputs.CodeBlockInputFieldDomainRoleId);
			rolePlayerInfos[14] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.CodeBlockHasOutputs), "CodeBlock", global::ValraLix.Flow.DataFlow.CodeBlockHasOutputs.CodeBlockDomainRoleId);
			rolePlayerInfos[15] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.CodeBlockHasOutputs), "CodeBlockOutputField", global::ValraLix.Flow.DataFlow.CodeBlockHasOutputs.CodeBlockOutputFieldDomainRoleId);
			rolePlayerInfos[16] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.DataFlowModelHasComments), "DataFlowModel", global::ValraLix.Flow.DataFlow.DataFlowModelHasComments.DataFlowModelDomainRoleId);
			rolePlayerInfos[17] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.DataFlowModelHasComments), "Comment", global::ValraLix.Flow.DataFlow.DataFlowModelHasComments.CommentDomainRoleId);
			// Comment plays the target role of DataFlowModelHasComments at 17 and the source role
			// of CommentReferencesFlowElements here. The two roles are distinct ids even though
			// they share a name and a player type.
			rolePlayerInfos[18] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements), "Comment", global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements.CommentDomainRoleId);
			rolePlayerInfos[19] = new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements), "FlowElement", global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements.FlowElementDomainRoleId);
			return rolePlayerInfos;
		}
		#endregion

		#region CreateElement methods
		/// <summary>
		/// Creates an element of this domain model
		/// </summary>
		/// <param name="partition">Partition where element should be created</param>
		/// <param name="elementType">Element type to create. Must be a non-abstract element type of this domain model</param>
		/// <param name="propertyAssignments">Property assignments</param>
		public sealed override global::Microsoft.VisualStudio.Modeling.ModelElement CreateElement(global::Microsoft.VisualStudio.Modeling.Partition partition, global::System.Type elementType, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
		{
			// The null check comes before the map lookup because Dictionary.TryGetValue throws on
			// a null key. Checking here reports the caller's parameter name instead.
			if (elementType == null) throw new global::System.ArgumentNullException("elementType");
			
			// The map is static, built by the first CreateElement call on any instance and reused
			// after that. It is keyed by exact Type and holds only the 40 types this method can
			// instantiate.
			if (createElementMap == null)
			{
				// 47 is only the initial capacity. The 40 entries fit without a resize, and the
				// number puts no limit on how many types the map can hold.
				createElementMap = new global::System.Collections.Generic.Dictionary<System.Type, int>(47);
				// Ids run consecutively from 0 and must match the case labels in the switch below.
				// Ids 0–20 are domain classes, 21 is the diagram, 22–23 are the two connectors,
				// 24–25 are swimlanes and 26–39 are shapes.
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.DataFlowModel), 0);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.TriggerFlow), 1);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.ProgramFlow), 2);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.MasterTrigger), 3);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.Input), 4);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.Output), 5);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.InputEvent), 6);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.OutputEvent), 7);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.Variable), 8);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.Record), 9);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.FunctionCall), 10);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.FunctionReturn), 11);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.Field), 12);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.Operation), 13);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.OptionalbleField), 14);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.Formula), 15);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.CodeBlock), 16);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.CodeBlockInputField), 17);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.CodeBlockOutputField), 18);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.Comment), 19);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.OptionalbleFieldWithDefault), 20);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.DataFlowDiagram), 21);
				// Connector and CommentConnector are created here like shapes. Relationships such
				// as FlowElementReferencesTargetFlowElements are absent from this map and go
				// through CreateElementLink.
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.Connector), 22);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.CommentConnector), 23);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.TriggerSwimLane), 24);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.ProgramSwimLane), 25);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.VariableShape), 26);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.OperatorShape), 27);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.FormulaShape), 28);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.CommentShape), 29);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.MasterTriggerShape), 30);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.BaseCompartmentShape), 31);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.FunctionReturnShape), 32);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.FunctionCallShape), 33);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.RecordShape), 34);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.OutputEventShape), 35);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.InputEventShape), 36);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.InputShape), 37);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.OutputShape), 38);
				createElementMap.Add(typeof(global::ValraLix.Flow.DataFlow.CodeBlockShape), 39);
			}
			
			int typeId;
			// The lookup matches the exact type only. A subclass of a mapped type, or a listed
			// type with no id such as FlowElement, lands in this branch. For typeof(FlowElement),
			// the UnrecognizedElementType resource text is formatted with "FlowElement" and thrown
			// as an ArgumentException that names elementType.
			if (!createElementMap.TryGetValue(elementType, out typeId))
			{
				// GetString without a culture argument resolves the text for the current UI
				// culture, while the type name is inserted using CurrentCulture formatting.
				string message = string.Format(global::System.Globalization.CultureInfo.CurrentCulture, global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("UnrecognizedElementType"), elementType.Name);
				throw new global::System.ArgumentException(message, "elementType");
			}
			// As a worked case, typeof(Formula) maps to 15, so case 15 returns new
			// Formula(partition, propertyAssignments). Both arguments are passed on unchecked, so
			// any validation of them happens in the element constructors.
			switch (typeId)
			{
				case 0:
					return new global::ValraLix.Flow.DataFlow.DataFlowModel(partition, propertyAssignments);
				case 1:
					return new global::ValraLix.Flow.DataFlow.TriggerFlow(partition, propertyAssignments);
				case 2:
					return new global::ValraLix.Flow.DataFlow.ProgramFlow(partition, propertyAssignments);
				case 3:
					return new global::ValraLix.Flow.DataFlow.MasterTrigger(partition, propertyAssignments);
				case 4:
					return new global::ValraLix.Flow.DataFlow.Input(partition, propertyAssignments);
				case 5:
					return new global::ValraLix.Flow.DataFlow.Output(partition, propertyAssignments);
				case 6:
					return new global::ValraLix.Flow.DataFlow.InputEvent(partition, propertyAssignments);
				case 7:
					return new global::ValraLix.Flow.DataFlow.OutputEvent(partition, propertyAssignments);
				case 8:
					return new global::ValraLix.Flow.DataFlow.Variable(partition, propertyAssignments);
				case 9:
					return new global::ValraLix.Flow.DataFlow.Record(partition, propertyAssignments);
				case 10:
					return new global::ValraLix.Flow.DataFlow.FunctionCall(partition, propertyAssignments);
				case 11:
					return new global::ValraLix.Flow.DataFlow.FunctionReturn(partition, propertyAssignments);
				case 12:
					return new global::ValraLix.Flow.DataFlow.Field(partition, propertyAssignments);
				case 13:
					return new global::ValraLix.Flow.DataFlow.Operation(partition, propertyAssignments);
				case 14:
					return new global::ValraLix.Flow.DataFlow.OptionalbleField(partition, propertyAssignments);
				case 15:
					return new global::ValraLix.Flow.DataFlow.Formula(partition, propertyAssignments);
				case 16:
					return new global::ValraLix.Flow.DataFlow.CodeBlock(partition, propertyAssignments);
				case 17:
					return new global::ValraLix.Flow.DataFlow.CodeBlockInputField(partition, propertyAssignments);
				case 18:
					return new global::ValraLix.Flow.DataFlow.CodeBlockOutputField(partition, propertyAssignments);
				case 19:
					return new global::ValraLix.Flow.DataFlow.Comment(partition, propertyAssignments);
				case 20:
					return new global::ValraLix.Flow.DataFlow.OptionalbleFieldWithDefault(partition, propertyAssignments);
				case 21:
					return new global::ValraLix.Flow.DataFlow.DataFlowDiagram(partition, propertyAssignments);
				case 22:
					return new global::ValraLix.Flow.DataFlow.Connector(partition, propertyAssignments);
				case 23:
					return new global::ValraLix.Flow.DataFlow.CommentConnector(partition, propertyAssignments);
				case 24:
					return new global::ValraLix.Flow.DataFlow.TriggerSwimLane(partition, propertyAssignments);
				case 25:
					return new global::ValraLix.Flow.DataFlow.ProgramSwimLane(partition, propertyAssignments);
				case 26:
					return new global::ValraLix.Flow.DataFlow.VariableShape(partition, propertyAssignments);
				case 27:
					return new global::ValraLix.Flow.DataFlow.OperatorShape(partition, propertyAssignments);
				case 28:
					return new global::ValraLix.Flow.DataFlow.FormulaShape(partition, propertyAssignments);
				case 29:
					return new global::ValraLix.Flow.DataFlow.CommentShape(partition, propertyAssignments);
				case 30:
					return new global::ValraLix.Flow.DataFlow.MasterTriggerShape(partition, propertyAssignments);
				case 31:
					return new global::ValraLix.Flow.DataFlow.BaseCompartmentShape(partition, propertyAssignments);
				case 32:
					return new global::ValraLix.Flow.DataFlow.FunctionReturnShape(partition, propertyAssignments);
				case 33:
					return new global::ValraLix.Flow.DataFlow.FunctionCallShape(partition, propertyAssignments);
				case 34:
					return new global::ValraLix.Flow.DataFlow.RecordShape(partition, propertyAssignments);
				case 35:
					return new global::ValraLix.Flow.DataFlow.OutputEventShape(partition, propertyAssignments);
				case 36:
					return new global::ValraLix.Flow.DataFlow.InputEventShape(partition, propertyAssignments);
				case 37:
					return new global::ValraLix.Flow.DataFlow.InputShape(partition, propertyAssignments);
				case 38:
					return new global::ValraLix.Flow.DataFlow.OutputShape(partition, propertyAssignments);
				case 39:
					return new global::ValraLix.Flow.DataFlow.CodeBlockShape(partition, propertyAssignments);
			}
			// This is reached only when a map entry has no matching case. All ids 0–39 have cases
			// now, but an id added to the map without a case would make the method return null
			// instead of throwing.
			return null;
		}

		/// <summary>
		/// Creates relationship instance
		/// </summary>
		/// <param name="partition">Partition where element should be created</param>
		/// <param name="elementLinkType">Relationship type to create. Must be a non-abstract relationship of this domain model</param>
		/// <param name="roleAssignments">Role assignments during creation, cannot be null</param>
		/// <param name="propertyAssignments">Property assignments</param>
		public sealed override global::Microsoft.VisualStudio.Modeling.ElementLink CreateElementLink(global::Microsoft.VisualStudio.Modeling.Partition partition, global::System.Type elementLinkType, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
		{
			// elementLinkType and roleAssignments are both checked for null before any lookup,
			// while partition and propertyAssignments are passed straight to the link constructor
			// without a check.
			if (elementLinkType == null) throw new global::System.ArgumentNullException("elementLinkType");
			if (roleAssignments == null) throw new global::System.ArgumentNullException("roleAssignments");
			
			if (createElementLinkMap == null)
			{
				// The ten relationship types, with ids 0–9, follow the same order as type-list
				// indices 28–37 and the role pairs in GetGeneratedDomainRoles. The capacity of 10
				// matches the entry count exactly.
				createElementLinkMap = new global::System.Collections.Generic.Dictionary<System.Type, int>(10);
				createElementLinkMap.Add(typeof(global::ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow), 0);
				createElementLinkMap.Add(typeof(global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow), 1);
				createElementLinkMap.Add(typeof(global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields), 2);
				createElementLinkMap.Add(typeof(global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements), 3);
				createElementLinkMap.Add(typeof(global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements), 4);
				createElementLinkMap.Add(typeof(global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn), 5);
				createElementLinkMap.Add(typeof(global::ValraLix.Flow.DataFlow.CodeBlockHasInputs), 6);
				createElementLinkMap.Add(typeof(global::ValraLix.Flow.DataFlow.CodeBlockHasOutputs), 7);
				createElementLinkMap.Add(typeof(global::ValraLix.Flow.DataFlow.DataFlowModelHasComments), 8);
				createElementLinkMap.Add(typeof(global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements), 9);
			}
			
			int typeId;
			// For example, typeof(CodeBlockHasInputs) yields 6 and reaches case 6. Any type not in
			// the map, including every element and shape class, throws an ArgumentException built
			// from the UnrecognizedElementLinkType resource text and the type's Name.
			if (!createElementLinkMap.TryGetValue(elementLinkType, out typeId))
			{
				string message = string.Format(global::System.Globalization.CultureInfo.CurrentCulture, global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("UnrecognizedElementLinkType"), elementLinkType.Name);
				throw new global::System.ArgumentException(message, "elementLinkType");
			}
			switch (typeId)
			{
				case 0:
					return new global::ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow(partition, roleAssignments, propertyAssignments);
				case 1:
					return new global::ValraLix.Flow.DataFlow.DataFlowModelHasProgramFlow(partition, roleAssignments, propertyAssignments);
				case 2:
					return new global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields(partition, roleAssignments, propertyAssignments);
				case 3:
					return new global::ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements(partition, roleAssignments, propertyAssignments);
				case 4:
					return new global::ValraLix.Flow.DataFlow.FlowBaseHasFlowElements(partition, roleAssignments, propertyAssignments);
				case 5:
					return new global::ValraLix.Flow.DataFlow.FunctionCallReferencesFunctionReturn(partition, roleAssignments, propertyAssignments);
				case 6:
					return new global::ValraLix.Flow.DataFlow.CodeBlockHasInputs(partition, roleAssignments, propertyAssignments);
				case 7:
					return new global::ValraLix.Flow.DataFlow.CodeBlockHasOutputs(partition, roleAssignments, propertyAssignments);
				case 8:
					return new global::ValraLix.Flow.DataFlow.DataFlowModelHasComments(partition, roleAssignments, propertyAssignments);
				case 9:
					return new global::ValraLix.Flow.DataFlow.CommentReferencesFlowElements(partition, roleAssignments, propertyAssignments);
			}
			// As in CreateElement, this return is reached only when an id in the map has no case,
			// which cannot happen with ids 0–9 all covered.
			return null;
		}

		/// <summary>
		/// Both maps start as null and are filled on the first call to their factory method. Being
		/// static, they are shared by every DataFlowDomainModel instance in the AppDomain,
		/// whichever store it belongs to.
		/// </summary>
		private static global::System.Collections.Generic.Dictionary<System.Type, int> createElementMap;
		private static global::System.Collections.Generic.Dictionary<System.Type, int> createElementLinkMap;
		#endregion
		
		#region Resource and ResourceManager handling

		private static global::System.Resources.ResourceManager resourceManager;
		/// <summary>
		/// Singleton shared ResourceManager for DataFlowDomainModel, same instance is returned for all accessors of this property.
		/// </summary>
		public static global::System.Resources.ResourceManager SingletonResourceManager
		{
			// DebuggerStepThrough makes the debugger step over this getter when stepping through
			// code that reads it.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The manager is created on the first read and reused afterwards, so the
				// ResourceManager override and the error messages in both factory methods all use
				// one instance. It looks up ResourceBaseName in the assembly that contains
				// DataFlowDomainModel.
				if (resourceManager == null)
				{
					resourceManager = new global::System.Resources.ResourceManager(ResourceBaseName, typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel).Assembly);
				}
				return resourceManager;
			}
		}
		
		/// <summary>
		/// Gets the <see cref="System.Resources.ResourceManager"/> for the domain model.
		/// </summary>
		public override global::System.Resources.ResourceManager ResourceManager
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Routes the framework's per-instance accessor to the static singleton, so
				// instance and static lookups read the same resources.
				return SingletonResourceManager;
			}
		}
		#endregion

		#region Copy/Remove closures
		/// <summary>Gets closure filters for copying.</summary>
		public override global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter GetClosureFilter(global::Microsoft.VisualStudio.Modeling.ClosureType type, global::System.Collections.Generic.ICollection<global::Microsoft.VisualStudio.Modeling.ModelElement> rootElements)
		{
			// Only copy and delete closures are customised. Any other closure type is handed to
			// the base implementation with the same arguments. rootElements plays no part for the
			// two custom cases, so the same shared filter object is returned whatever is being
			// copied or deleted.
			switch (type)
			{
				case global::Microsoft.VisualStudio.Modeling.ClosureType.CopyClosure:
					return CopyClosure;
				case global::Microsoft.VisualStudio.Modeling.ClosureType.DeleteClosure:
					return DeleteClosure;
				default:
					return base.GetClosureFilter(type, rootElements);
			}
		}

		private static global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter copyClosure;
		private static global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter CopyClosure
		{
			get
			{
				// The filter is built on first access and cached in the static copyClosure, so
				// every DataFlowDomainModel returns the same object.
				if (copyClosure == null)
				{
					// Three filters are chained in a fixed order: DataFlowCopyClosure first, then
					// the core modeling CoreCopyClosure, then the diagram
					// CoreDesignSurfaceCopyClosure. This gives the data flow specific filter, the
					// core filter and the design-surface filter each a say in the copy.
					global::Microsoft.VisualStudio.Modeling.ChainingElementVisitorFilter copyFilter = new global::Microsoft.VisualStudio.Modeling.ChainingElementVisitorFilter();
					copyFilter.AddFilter(new global::ValraLix.Flow.DataFlow.DataFlowCopyClosure());
					copyFilter.AddFilter(new global::Microsoft.VisualStudio.Modeling.CoreCopyClosure());
					copyFilter.AddFilter(new global::Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceCopyClosure());
					copyClosure = copyFilter;
				}
				return copyClosure;
			}
		}

		private static global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter removeClosure;
		private static global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter DeleteClosure
		{
			get
			{
				// This is built once and cached in removeClosure, the backing field of the
				// DeleteClosure property, and shared by all instances in the same way as the copy
				// filter.
				if (removeClosure == null)
				{
					global::Microsoft.VisualStudio.Modeling.ChainingElementVisitorFilter removeFilter = new global::Microsoft.VisualStudio.Modeling.ChainingElementVisitorFilter();
					// The chain mirrors the copy closure: the data flow specific
					// DataFlowDeleteClosure comes first, followed by the core and design-surface
					// delete closures.
					removeFilter.AddFilter(new global::ValraLix.Flow.DataFlow.DataFlowDeleteClosure());
					removeFilter.AddFilter(new global::Microsoft.VisualStudio.Modeling.CoreDeleteClosure());
					removeFilter.AddFilter(new global::Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDeleteClosure());
					removeClosure = removeFilter;
				}
				return removeClosure;
			}
		}
		#endregion

		#region Diagram rule helpers

		/// <summary>
		/// Enable diagram rules in the given store.
		/// </summary>
		/// <param name="store">Store in which to enable diagram rules.</param>
		public static void EnableDiagramRules(global::Microsoft.VisualStudio.Modeling.Store store)
		{
			// A null store throws before any rule is touched. The eight rules are enabled on the
			// given store's RuleManager only, and other stores keep their own rule state.
			if (store == null) throw new global::System.ArgumentNullException("store");
			global::Microsoft.VisualStudio.Modeling.RuleManager ruleManager = store.RuleManager;
			// Rules are named by typeof, so renaming or removing a rule class breaks compilation
			// here and in DisableDiagramRules rather than failing at run time.
			ruleManager.EnableRule(typeof(global::ValraLix.Flow.DataFlow.FixUpDiagram));
			ruleManager.EnableRule(typeof(global::ValraLix.Flow.DataFlow.DecoratorPropertyChanged));
			ruleManager.EnableRule(typeof(global::ValraLix.Flow.DataFlow.ConnectorRolePlayerChanged));
			ruleManager.EnableRule(typeof(global::ValraLix.Flow.DataFlow.CompartmentItemAddRule));
			ruleManager.EnableRule(typeof(global::ValraLix.Flow.DataFlow.CompartmentItemDeleteRule));
			ruleManager.EnableRule(typeof(global::ValraLix.Flow.DataFlow.CompartmentItemRolePlayerChangeRule));
			ruleManager.EnableRule(typeof(global::ValraLix.Flow.DataFlow.CompartmentItemRolePlayerPositionChangeRule));
			ruleManager.EnableRule(typeof(global::ValraLix.Flow.DataFlow.CompartmentItemChangeRule));
		}

		/// <summary>
		/// Disable diagram rules in the given store.
		/// </summary>
		/// <param name="store">Store in which to disable diagram rules.</param>
		public static void DisableDiagramRules(global::Microsoft.VisualStudio.Modeling.Store store)
		{
			// This mirrors EnableDiagramRules rule for rule. A DisableDiagramRules call followed
			// by EnableDiagramRules on the same store therefore turns the whole set of eight back
			// on.
			if (store == null) throw new global::System.ArgumentNullException("store");
			global::Microsoft.VisualStudio.Modeling.RuleManager ruleManager = store.RuleManager;
			ruleManager.DisableRule(typeof(global::ValraLix.Flow.DataFlow.FixUpDiagram));
			ruleManager.DisableRule(typeof(global::ValraLix.Flow.DataFlow.DecoratorPropertyChanged));
			ruleManager.DisableRule(typeof(global::ValraLix.Flow.DataFlow.ConnectorRolePlayerChanged));
			ruleManager.DisableRule(typeof(global::ValraLix.Flow.DataFlow.CompartmentItemAddRule));
			ruleManager.DisableRule(typeof(global::ValraLix.Flow.DataFlow.CompartmentItemDeleteRule));
			ruleManager.DisableRule(typeof(global::ValraLix.Flow.DataFlow.CompartmentItemRolePlayerChangeRule));
			ruleManager.DisableRule(typeof(global::ValraLix.Flow.DataFlow.CompartmentItemRolePlayerPositionChangeRule));
			ruleManager.DisableRule(typeof(global::ValraLix.Flow.DataFlow.CompartmentItemChangeRule));
		}
		#endregion
		
		#region Serialization Helpers

		/// <summary>
		/// Initialize serialization
		/// </summary>
		private void InitializeSerialization(global::Microsoft.VisualStudio.Modeling.Store store)
		{
			// This private method is called only from the constructor and hands the store to the
			// shared DataFlowSerializationHelper instance.
			global::ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.InitializeSerialization(store);
		}

		#endregion
	}
	#endregion

	#region DataFlowDomainModel extended domain definition
	public partial class DataFlowDomainModel
	{
		/// <summary>
		/// Returns the DataFlowDomainModel extended domain model type list.
		/// </summary>
		protected override global::System.Type[] GetCustomDomainModelTypes()
		{
			// The two InvalidateFormulaType… rule types are added on top of the generated list
			// returned by GetGeneratedDomainModelTypes. They go into a fresh array each call, so
			// nothing is cached here.
			global::System.Type[] types = new global::System.Type[] {
					typeof(global::ValraLix.Flow.DataFlow.InvalidateFormulaTypeOnPropertyChangeRule),
					typeof(global::ValraLix.Flow.DataFlow.InvalidateFormulaTypeOnLinkDeleteRule)
			};
			// The helper receives this model and the two extra rule types. Its return value, not
			// the local array, is what the framework gets as the custom type list, so any type
			// that the result leaves out is not registered.
			return global::ValraLix.Dsl.CompartmentMapping.CompartmentMappingUtil.AllCompartmentMappingRules(this, types);
		}
	}
	#endregion
}
