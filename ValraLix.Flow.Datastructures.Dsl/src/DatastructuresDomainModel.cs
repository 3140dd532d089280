/*
 * Defines the Datastructures domain model for a Visual Studio modeling store. It tells the store
 * which element, property, role and rule types exist, and it acts as the factory that turns a
 * requested .NET type into a new element or link inside a partition. Creation goes through two
 * lazily built static maps from type to index, followed by a switch whose cases must match those
 * indices. Copy and delete walks get cached chains of visitor filters, with this model's own
 * closure first in each chain. Static helpers turn the diagram rules on or off as one set, and the
 * constructor connects the store to the shared serialization helper.
 */
namespace ValraLix.Flow.Datastructures
{
	#region Domain Model
	/// <summary>
	/// DomainModel Datastructures
	/// Domain Specific Language for editing data structures
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("8a0db6aa-a672-4683-adb0-dbbc700dd59c")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.Datastructures.DatastructuresDomainModel.DisplayName", typeof(DatastructuresDomainModel), DatastructuresDomainModel.ResourceBaseName)]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.Datastructures.DatastructuresDomainModel.Description", typeof(DatastructuresDomainModel), DatastructuresDomainModel.ResourceBaseName)]
	[Microsoft.VisualStudio.Modeling.DependsOnDomainModel(typeof(global::Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel))]
	[Microsoft.VisualStudio.Modeling.DependsOnDomainModel(typeof(global::Microsoft.VisualStudio.Modeling.CoreDomainModel))]
	[global::System.CLSCompliant(true)]
	public class DatastructuresDomainModel : global::Microsoft.VisualStudio.Modeling.DomainModel
	{
		#region Constructor

		/// <summary>
		/// DomainModel Datastructures domain model.
		/// Domain Specific Language for editing data structures
		/// </summary>
		public DatastructuresDomainModel(global::Microsoft.VisualStudio.Modeling.Store store)
			: 
				base(store, DomainModelId)
		{
			// The base constructor has already registered this model under DomainModelId. The
			// store is then handed to the serialization helper so that loading and saving for this
			// store are set up by the time the model exists.
			this.InitializeSerialization(store);
		}
		#endregion

		#region Domain Model Reflection

		/// <summary>
		/// Gets all generated domain model types.
		/// </summary>
		protected sealed override global::System.Type[] GetGeneratedDomainModelTypes()
		{
			// Lists every class, relationship, shape, connector and rule type that belongs to this
			// model so the base DomainModel can register them with the store. The list is wider
			// than the factory map below: BaseDomainClass, FieldBase, PortShape and the rule types
			// appear here but cannot be created through CreateElement.
			return new global::System.Type[] {
					typeof(ValraLix.Flow.Datastructures.BaseDomainClass),
					typeof(ValraLix.Flow.Datastructures.DatastructureModel),
					typeof(ValraLix.Flow.Datastructures.ExternalVisibleDomainClass),
					typeof(ValraLix.Flow.Datastructures.Variable),
					typeof(ValraLix.Flow.Datastructures.Record),
					typeof(ValraLix.Flow.Datastructures.OutputEvent),
					typeof(ValraLix.Flow.Datastructures.Function),
					typeof(ValraLix.Flow.Datastructures.OptionalField),
					typeof(ValraLix.Flow.Datastructures.Parameter),
					typeof(ValraLix.Flow.Datastructures.ReturnValue),
					typeof(ValraLix.Flow.Datastructures.FieldBase),
					typeof(ValraLix.Flow.Datastructures.Comment),
					typeof(ValraLix.Flow.Datastructures.RecordField),
					typeof(ValraLix.Flow.Datastructures.OutputEventField),
					typeof(ValraLix.Flow.Datastructures.FunctionHasParameters),
					typeof(ValraLix.Flow.Datastructures.FunctionHasReturnValues),
					typeof(ValraLix.Flow.Datastructures.DatastructureModelHasVariables),
					typeof(ValraLix.Flow.Datastructures.DatastructureModelHasOutputEvents),
					typeof(ValraLix.Flow.Datastructures.DatastructureModelHasFunctions),
					typeof(ValraLix.Flow.Datastructures.DatastructureModelHasRecords),
					typeof(ValraLix.Flow.Datastructures.DatastructureModelHasComments),
					typeof(ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses),
					typeof(ValraLix.Flow.Datastructures.RecordHasFields),
					typeof(ValraLix.Flow.Datastructures.OutputEventHasFields),
					typeof(ValraLix.Flow.Datastructures.DatastructuresDiagram),
					typeof(ValraLix.Flow.Datastructures.CommentConnector),
					typeof(ValraLix.Flow.Datastructures.VariableShape),
					typeof(ValraLix.Flow.Datastructures.CommentShape),
					typeof(ValraLix.Flow.Datastructures.PortShape),
					typeof(ValraLix.Flow.Datastructures.RecordShape),
					typeof(ValraLix.Flow.Datastructures.OutputEventShape),
					typeof(ValraLix.Flow.Datastructures.FunctionShape),
					typeof(ValraLix.Flow.Datastructures.FixUpDiagram),
					typeof(ValraLix.Flow.Datastructures.ConnectorRolePlayerChanged),
					typeof(ValraLix.Flow.Datastructures.CompartmentItemAddRule),
					typeof(ValraLix.Flow.Datastructures.CompartmentItemDeleteRule),
					typeof(ValraLix.Flow.Datastructures.CompartmentItemRolePlayerChangeRule),
					typeof(ValraLix.Flow.Datastructures.CompartmentItemRolePlayerPositionChangeRule),
					typeof(ValraLix.Flow.Datastructures.CompartmentItemChangeRule)};
		}

		/// <summary>
		/// Gets the generated domain properties.
		/// </summary>
		protected sealed override global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo[] GetGeneratedDomainProperties()
		{
			// Pairs each value property with its owning class, its name, its id constant and its
			// handler type. A property name can appear on more than one class. For example, Guid
			// and Description are declared on both BaseDomainClass and DatastructureModel, and
			// each has its own id and handler.
			return new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo[]
					{
						// DomainProperty Guid (ValueDomainProperty)
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ValraLix.Flow.Datastructures.BaseDomainClass), "Guid", ValraLix.Flow.Datastructures.BaseDomainClass.GuidDomainPropertyId, typeof(BaseDomainClass.GuidPropertyHandler)),
						// DomainProperty Name (ValueDomainProperty)
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ValraLix.Flow.Datastructures.BaseDomainClass), "Name", ValraLix.Flow.Datastructures.BaseDomainClass.NameDomainPropertyId, typeof(BaseDomainClass.NamePropertyHandler)),
						// DomainProperty Description (ValueDomainProperty)
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ValraLix.Flow.Datastructures.BaseDomainClass), "Description", ValraLix.Flow.Datastructures.BaseDomainClass.DescriptionDomainPropertyId, typeof(BaseDomainClass.DescriptionPropertyHandler)),
						// DomainProperty Version (ValueDomainProperty)
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ValraLix.Flow.Datastructures.DatastructureModel), "Version", ValraLix.Flow.Datastructures.DatastructureModel.VersionDomainPropertyId, typeof(DatastructureModel.VersionPropertyHandler)),
						// DomainProperty Description (ValueDomainProperty)
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ValraLix.Flow.Datastructures.DatastructureModel), "Description", ValraLix.Flow.Datastructures.DatastructureModel.DescriptionDomainPropertyId, typeof(DatastructureModel.DescriptionPropertyHandler)),
						// DomainProperty Guid (ValueDomainProperty)
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ValraLix.Flow.Datastructures.DatastructureModel), "Guid", ValraLix.Flow.Datastructures.DatastructureModel.GuidDomainPropertyId, typeof(DatastructureModel.GuidPropertyHandler)),
						// DomainProperty ExternalVisible (ValueDomainProperty)
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ValraLix.Flow.Datastructures.ExternalVisibleDomainClass), "ExternalVisible", ValraLix.Flow.Datastructures.ExternalVisibleDomainClass.ExternalVisibleDomainPropertyId, typeof(ExternalVisibleDomainClass.ExternalVisiblePropertyHandler)),
						// DomainProperty InternalRecordId (ValueDomainProperty)
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ValraLix.Flow.Datastructures.ExternalVisibleDomainClass), "InternalRecordId", ValraLix.Flow.Datastructures.ExternalVisibleDomainClass.InternalRecordIdDomainPropertyId, typeof(ExternalVisibleDomainClass.InternalRecordIdPropertyHandler)),
						// DomainProperty ExternalWritable (ValueDomainProperty)
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ValraLix.Flow.Datastructures.Variable), "ExternalWritable", ValraLix.Flow.Datastructures.Variable.ExternalWritableDomainPropertyId, typeof(Variable.ExternalWritablePropertyHandler)),
						// DomainProperty Type (ValueDomainProperty)
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ValraLix.Flow.Datastructures.Variable), "Type", ValraLix.Flow.Datastructures.Variable.TypeDomainPropertyId, typeof(Variable.TypePropertyHandler)),
						// DomainProperty InitialValue (ValueDomainProperty)
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ValraLix.Flow.Datastructures.Variable), "InitialValue", ValraLix.Flow.Datastructures.Variable.InitialValueDomainPropertyId, typeof(Variable.InitialValuePropertyHandler)),
						// DomainProperty RecordId (ValueDomainProperty)
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ValraLix.Flow.Datastructures.Record), "RecordId", ValraLix.Flow.Datastructures.Record.RecordIdDomainPropertyId, typeof(Record.RecordIdPropertyHandler)),
						// DomainProperty InternalRecordIdForReturn (ValueDomainProperty)
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ValraLix.Flow.Datastructures.Function), "InternalRecordIdForReturn", ValraLix.Flow.Datastructures.Function.InternalRecordIdForReturnDomainPropertyId, typeof(Function.InternalRecordIdForReturnPropertyHandler)),
						// DomainProperty Optional (ValueDomainProperty)
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ValraLix.Flow.Datastructures.OptionalField), "Optional", ValraLix.Flow.Datastructures.OptionalField.OptionalDomainPropertyId, typeof(OptionalField.OptionalPropertyHandler)),
						// DomainProperty DefaultValue (ValueDomainProperty)
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ValraLix.Flow.Datastructures.OptionalField), "DefaultValue", ValraLix.Flow.Datastructures.OptionalField.DefaultValueDomainPropertyId, typeof(OptionalField.DefaultValuePropertyHandler)),
						// DomainProperty Type (ValueDomainProperty)
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ValraLix.Flow.Datastructures.FieldBase), "Type", ValraLix.Flow.Datastructures.FieldBase.TypeDomainPropertyId, typeof(FieldBase.TypePropertyHandler)),
						// DomainProperty StringLength (ValueDomainProperty)
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ValraLix.Flow.Datastructures.FieldBase), "StringLength", ValraLix.Flow.Datastructures.FieldBase.StringLengthDomainPropertyId, typeof(FieldBase.StringLengthPropertyHandler)),
						// DomainProperty Text (ValueDomainProperty)
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ValraLix.Flow.Datastructures.Comment), "Text", ValraLix.Flow.Datastructures.Comment.TextDomainPropertyId, typeof(Comment.TextPropertyHandler))};
		}

		/// <summary>
		/// Gets the generated domain roles.
		/// </summary>
		protected sealed override global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo[] GetGeneratedDomainRoles()
		{
			// Lists two role entries for each of the ten relationships, one for each end, giving
			// twenty entries in all. Each entry needs its relationship type, the role name and the
			// id constant. The delete closure below uses the same role ids to decide which
			// children cascade.
			return new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo[]
					{
						// DomainRole Function
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.FunctionHasParameters), "Function", ValraLix.Flow.Datastructures.FunctionHasParameters.FunctionDomainRoleId),
						// DomainRole Parameter
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.FunctionHasParameters), "Parameter", ValraLix.Flow.Datastructures.FunctionHasParameters.ParameterDomainRoleId),
						// DomainRole Function
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.FunctionHasReturnValues), "Function", ValraLix.Flow.Datastructures.FunctionHasReturnValues.FunctionDomainRoleId),
						// DomainRole ReturnValue
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.FunctionHasReturnValues), "ReturnValue", ValraLix.Flow.Datastructures.FunctionHasReturnValues.ReturnValueDomainRoleId),
						// DomainRole DatastructureModel
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.DatastructureModelHasVariables), "DatastructureModel", ValraLix.Flow.Datastructures.DatastructureModelHasVariables.DatastructureModelDomainRoleId),
						// DomainRole Variable
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.DatastructureModelHasVariables), "Variable", ValraLix.Flow.Datastructures.DatastructureModelHasVariables.VariableDomainRoleId),
						// DomainRole DatastructureModel
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.DatastructureModelHasOutputEvents), "DatastructureModel", ValraLix.Flow.Datastructures.DatastructureModelHasOutputEvents.DatastructureModelDomainRoleId),
						// DomainRole OutputEvent
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.DatastructureModelHasOutputEvents), "OutputEvent", ValraLix.Flow.Datastructures.DatastructureModelHasOutputEvents.OutputEventDomainRoleId),
						// DomainRole DatastructureModel
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.DatastructureModelHasFunctions), "DatastructureModel", ValraLix.Flow.Datastructures.DatastructureModelHasFunctions.DatastructureModelDomainRoleId),
						// DomainRole Function
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.DatastructureModelHasFunctions), "Function", ValraLix.Flow.Datastructures.DatastructureModelHasFunctions.FunctionDomainRoleId),
						// DomainRole DatastructureModel
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.DatastructureModelHasRecords), "DatastructureModel", ValraLix.Flow.Datastructures.DatastructureModelHasRecords.DatastructureModelDomainRoleId),
						// DomainRole Record
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.DatastructureModelHasRecords), "Record", ValraLix.Flow.Datastructures.DatastructureModelHasRecords.RecordDomainRoleId),
						// DomainRole DatastructureModel
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.DatastructureModelHasComments), "DatastructureModel", ValraLix.Flow.Datastructures.DatastructureModelHasComments.DatastructureModelDomainRoleId),
						// DomainRole Comment
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.DatastructureModelHasComments), "Comment", ValraLix.Flow.Datastructures.DatastructureModelHasComments.CommentDomainRoleId),
						// DomainRole Comment
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses), "Comment", ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses.CommentDomainRoleId),
						// DomainRole BaseDomainClass
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses), "BaseDomainClass", ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses.BaseDomainClassDomainRoleId),
						// DomainRole Record
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.RecordHasFields), "Record", ValraLix.Flow.Datastructures.RecordHasFields.RecordDomainRoleId),
						// DomainRole RecordField
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.RecordHasFields), "RecordField", ValraLix.Flow.Datastructures.RecordHasFields.RecordFieldDomainRoleId),
						// DomainRole OutputEvent
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.OutputEventHasFields), "OutputEvent", ValraLix.Flow.Datastructures.OutputEventHasFields.OutputEventDomainRoleId),
						// DomainRole OutputEventField
						new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ValraLix.Flow.Datastructures.OutputEventHasFields), "OutputEventField", ValraLix.Flow.Datastructures.OutputEventHasFields.OutputEventFieldDomainRoleId)};
		}
		#endregion 

		#region Factory methods

		/// <summary>
		/// Creates an element of specified type.
		/// </summary>
		public sealed override global::Microsoft.VisualStudio.Modeling.ModelElement CreateElement(global::Microsoft.VisualStudio.Modeling.Partition partition, global::System.Type elementType, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
		{
			// Only elementType is checked for null here. The partition and the property
			// assignments are passed unchecked to the chosen constructor.
			if (elementType == null) throw new global::System.ArgumentNullException("elementType");
			// Find the element type to create.
			if (createElementMap == null)
			{
				// Built once on first use and shared by every instance through the static field.
				// The 22 is only an initial capacity for the 17 entries that follow and does not
				// limit how many entries the dictionary can hold.
				createElementMap = new global::System.Collections.Generic.Dictionary<global::System.Type, int>(22);
				// Every index added here needs a matching case in the switch below. An index with
				// no case falls through to the null return.
				createElementMap.Add(typeof(ValraLix.Flow.Datastructures.DatastructureModel), 0);
				createElementMap.Add(typeof(ValraLix.Flow.Datastructures.Variable), 1);
				createElementMap.Add(typeof(ValraLix.Flow.Datastructures.Record), 2);
				createElementMap.Add(typeof(ValraLix.Flow.Datastructures.OutputEvent), 3);
				createElementMap.Add(typeof(ValraLix.Flow.Datastructures.Function), 4);
				createElementMap.Add(typeof(ValraLix.Flow.Datastructures.Parameter), 5);
				createElementMap.Add(typeof(ValraLix.Flow.Datastructures.ReturnValue), 6);
				createElementMap.Add(typeof(ValraLix.Flow.Datastructures.Comment), 7);
				createElementMap.Add(typeof(ValraLix.Flow.Datastructures.RecordField), 8);
				createElementMap.Add(typeof(ValraLix.Flow.Datastructures.OutputEventField), 9);
				// Diagram, shape and connector types share this map with the domain classes, so
				// the same factory call creates both model elements and their presentation
				// elements.
				createElementMap.Add(typeof(ValraLix.Flow.Datastructures.DatastructuresDiagram), 10);
				createElementMap.Add(typeof(ValraLix.Flow.Datastructures.CommentConnector), 11);
				createElementMap.Add(typeof(ValraLix.Flow.Datastructures.VariableShape), 12);
				createElementMap.Add(typeof(ValraLix.Flow.Datastructures.CommentShape), 13);
				createElementMap.Add(typeof(ValraLix.Flow.Datastructures.RecordShape), 14);
				createElementMap.Add(typeof(ValraLix.Flow.Datastructures.OutputEventShape), 15);
				createElementMap.Add(typeof(ValraLix.Flow.Datastructures.FunctionShape), 16);
			}
			
			// Receives the switch index when the lookup below finds the type.
			int index;
			// The lookup matches the exact type only. Passing a subclass or a base type that is
			// not listed, such as typeof(FieldBase), fails the lookup and throws instead of
			// creating a related type.
			if (!createElementMap.TryGetValue(elementType, out index))
			{
				// Reads the "UnrecognizedElementType" format string from this model's resources
				// and fills it with the type's short name, formatted for the current culture.
				string message = string.Format(global::System.Globalization.CultureInfo.CurrentCulture, global::ValraLix.Flow.Datastructures.DatastructuresDomainModel.SingletonResourceManager.GetString("UnrecognizedElementType"), elementType.Name);
				// The argument name "elementType" is passed with the exception so callers can see
				// which parameter was rejected.
				throw new global::System.ArgumentException(message, "elementType");
			}

			// Worked example: a request for typeof(Record) finds index 2 in the map, and case 2
			// builds a Record in the given partition with the supplied property assignments
			// applied.
			switch (index)
			{
				case 0:
					// The root model element is created the same way as any other element. Nothing
					// here stops a second DatastructureModel from being created in the same
					// partition.
					return new ValraLix.Flow.Datastructures.DatastructureModel(partition, propertyAssignments);
                case 1:
					return new ValraLix.Flow.Datastructures.Variable(partition, propertyAssignments);
                case 2:
					return new ValraLix.Flow.Datastructures.Record(partition, propertyAssignments);
                case 3:
					return new ValraLix.Flow.Datastructures.OutputEvent(partition, propertyAssignments);
                case 4:
					return new ValraLix.Flow.Datastructures.Function(partition, propertyAssignments);
                case 5:
					return new ValraLix.Flow.Datastructures.Parameter(partition, propertyAssignments);
                case 6:
					return new ValraLix.Flow.Datastructures.ReturnValue(partition, propertyAssignments);
                case 7:
					return new ValraLix.Flow.Datastructures.Comment(partition, propertyAssignments);
                case 8:
					return new ValraLix.Flow.Datastructures.RecordField(partition, propertyAssignments);
                case 9:
					return new ValraLix.Flow.Datastructures.OutputEventField(partition, propertyAssignments);
                case 10:
					// Index 10 creates the diagram itself, which is a presentation element rather
					// than a domain class.
					return new ValraLix.Flow.Datastructures.DatastructuresDiagram(partition, propertyAssignments);
                case 11:
					return new ValraLix.Flow.Datastructures.CommentConnector(partition, propertyAssignments);
                case 12:
					return new ValraLix.Flow.Datastructures.VariableShape(partition, propertyAssignments);
                case 13:
					return new ValraLix.Flow.Datastructures.CommentShape(partition, propertyAssignments);
                case 14:
					return new ValraLix.Flow.Datastructures.RecordShape(partition, propertyAssignments);
                case 15:
					return new ValraLix.Flow.Datastructures.OutputEventShape(partition, propertyAssignments);
                case 16:
					return new ValraLix.Flow.Datastructures.FunctionShape(partition, propertyAssignments);
			}
			// This line is reached only if a type is in the map but has no case in the switch.
			// With the current seventeen entries and seventeen cases it is not reached.
			return null;
		}

		/// <summary>
		/// Creates an element Link of specified type.
		/// </summary>
		public sealed override global::Microsoft.VisualStudio.Modeling.ElementLink CreateElementLink(global::Microsoft.VisualStudio.Modeling.Partition partition, global::System.Type elementLinkType, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
		{
			// Both the link type and the role assignments must be non-null. The roles decide which
			// elements the new link connects.
			if (elementLinkType == null) throw new global::System.ArgumentNullException("elementLinkType");
			// A link cannot be built without its role players, so a null role array is rejected
			// here before the map is consulted.
			if (roleAssignments == null) throw new global::System.ArgumentNullException("roleAssignments");
			// Find the link type to create.
			if (createElementLinkMap == null)
			{
				// Built once on first use, holding one index for each of the ten relationship
				// types. Like the element map, it is static and shared by all instances.
				createElementLinkMap = new global::System.Collections.Generic.Dictionary<global::System.Type, int>(10);
				// The indices follow the same order as the relationships in
				// GetGeneratedDomainRoles. The switch below depends only on the numbers, though,
				// not on that order.
				createElementLinkMap.Add(typeof(ValraLix.Flow.Datastructures.FunctionHasParameters), 0);
				createElementLinkMap.Add(typeof(ValraLix.Flow.Datastructures.FunctionHasReturnValues), 1);
				createElementLinkMap.Add(typeof(ValraLix.Flow.Datastructures.DatastructureModelHasVariables), 2);
				createElementLinkMap.Add(typeof(ValraLix.Flow.Datastructures.DatastructureModelHasOutputEvents), 3);
				createElementLinkMap.Add(typeof(ValraLix.Flow.Datastructures.DatastructureModelHasFunctions), 4);
				createElementLinkMap.Add(typeof(ValraLix.Flow.Datastructures.DatastructureModelHasRecords), 5);
				createElementLinkMap.Add(typeof(ValraLix.Flow.Datastructures.DatastructureModelHasComments), 6);
				// CommentReferencesBaseDomainClasses can be created here like the embedding links,
				// but it is the one relationship whose roles the delete closure does not follow.
				createElementLinkMap.Add(typeof(ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses), 7);
				createElementLinkMap.Add(typeof(ValraLix.Flow.Datastructures.RecordHasFields), 8);
				createElementLinkMap.Add(typeof(ValraLix.Flow.Datastructures.OutputEventHasFields), 9);
			}
			
			// Receives the switch index when the link type is found in the map.
			int index;
			// The match is by exact type, as in CreateElement. A relationship type that is not
			// listed is reported through the "UnrecognizedElementLinkType" resource string.
			if (!createElementLinkMap.TryGetValue(elementLinkType, out index))
			{
				// Uses the same resource lookup and culture formatting as the element case, with
				// the link type's short name filled in.
				string message = string.Format(global::System.Globalization.CultureInfo.CurrentCulture, global::ValraLix.Flow.Datastructures.DatastructuresDomainModel.SingletonResourceManager.GetString("UnrecognizedElementLinkType"), elementLinkType.Name);
				throw new global::System.ArgumentException(message, "elementLinkType");
			}

			// Worked example: typeof(RecordHasFields) maps to index 8, and case 8 builds a
			// RecordHasFields link joining the Record and RecordField named in roleAssignments.
			switch (index)
			{
				case 0:
				// Each link constructor receives the role assignments before the property
				// assignments, so the role players are fixed as the link is created.
				return new ValraLix.Flow.Datastructures.FunctionHasParameters(partition, roleAssignments, propertyAssignments);
				case 1:
				return new ValraLix.Flow.Datastructures.FunctionHasReturnValues(partition, roleAssignments, propertyAssignments);
				case 2:
				return new ValraLix.Flow.Datastructures.DatastructureModelHasVariables(partition, roleAssignments, propertyAssignments);
				case 3:
				return new ValraLix.Flow.Datastructures.DatastructureModelHasOutputEvents(partition, roleAssignments, propertyAssignments);
				case 4:
				return new ValraLix.Flow.Datastructures.DatastructureModelHasFunctions(partition, roleAssignments, propertyAssignments);
				case 5:
				return new ValraLix.Flow.Datastructures.DatastructureModelHasRecords(partition, roleAssignments, propertyAssignments);
				case 6:
				return new ValraLix.Flow.Datastructures.DatastructureModelHasComments(partition, roleAssignments, propertyAssignments);
				case 7:
				return new ValraLix.Flow.Datastructures.CommentReferencesBaseDomainClasses(partition, roleAssignments, propertyAssignments);
				case 8:
				return new ValraLix.Flow.Datastructures.RecordHasFields(partition, roleAssignments, propertyAssignments);
				case 9:
				return new ValraLix.Flow.Datastructures.OutputEventHasFields(partition, roleAssignments, propertyAssignments);
			}
			// Reached only if the map and the switch fall out of step. At present every index from
			// 0 to 9 has a case.
			return null;
		}
		#endregion 

		#region Resource Manager
		/// <summary>
		/// Gets the DatastructuresDomainModel instance resource manager.
		/// </summary>
		public override global::System.Resources.ResourceManager ResourceManager
		{
			// DebuggerStepThrough makes the debugger step over this getter instead of stopping
			// inside it.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Every instance returns the one static resource manager, so resource lookups
				// never depend on which model instance is asked.
				return SingletonResourceManager;
			}
		}
		/// <summary>
		/// Resource base name
		/// </summary>
		public const string ResourceBaseName = "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx";
		/// <summary>
		/// Gets the DatastructuresDomainModel singleton resource manager.
		/// </summary>
		public static global::System.Resources.ResourceManager SingletonResourceManager
		{
			// Also marked DebuggerStepThrough, so stepping through code that reads resources does
			// not enter the lazy creation below.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Created on first access and then reused by every later call, including the error
				// paths in both factory methods.
				if (resourceManager == null)
				{
					// Looks up resources by ResourceBaseName in the assembly that contains this
					// class. Strings that are not embedded under that name are not found.
					resourceManager = new global::System.Resources.ResourceManager(ResourceBaseName, typeof(DatastructuresDomainModel).Assembly);
				}
				// After the first call this returns the same cached instance each time.
				return resourceManager;
			}
		}
		#endregion 
		#region Copy/Remove Closure Cache
		/// <summary>
		/// Returns a filter only for copy and delete walks. Every other closure type, and the root
		/// elements passed in, go to the base implementation. The copy and delete filters are
		/// shared statics, so rootElements has no effect on them.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter GetClosureFilter(global::Microsoft.VisualStudio.Modeling.ClosureType type, global::System.Collections.Generic.ICollection<global::Microsoft.VisualStudio.Modeling.ModelElement> rootElements)
		{
			// Chooses the cached filter chain that matches the kind of walk the store is
			// performing.
			switch(type)
			{
				case global::Microsoft.VisualStudio.Modeling.ClosureType.CopyClosure:
					return CopyClosure;
				case global::Microsoft.VisualStudio.Modeling.ClosureType.DeleteClosure:
					return DeleteClosure;
				// Any closure type other than copy or delete is handled by the base DomainModel.
				default:		
					return base.GetClosureFilter(type, rootElements);
			}
		}
		
		/// <summary>
		/// Builds the copy chain once, on first request, and caches it in the static copyClosure
		/// field for all later calls.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter CopyClosure
		{
			get
			{
				// Later calls skip construction and return the same chain object, so every store
				// in the process shares it.
				if (DatastructuresDomainModel.copyClosure == null)
				{
					// A ChainingElementVisitorFilter combines several filters into one, letting
					// each layer add its own choices about what the walk visits.
					global::Microsoft.VisualStudio.Modeling.ChainingElementVisitorFilter copyFilters = new global::Microsoft.VisualStudio.Modeling.ChainingElementVisitorFilter();
					
					// This model's copy filter is added first, then the core modeling filter, then
					// the design-surface filter, so domain, core and diagram elements are all
					// covered by one walk.
					copyFilters.AddFilter(new ValraLix.Flow.Datastructures.DatastructuresCopyClosure());
					copyFilters.AddFilter(new global::Microsoft.VisualStudio.Modeling.CoreCopyClosure());
					copyFilters.AddFilter(new global::Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceCopyClosure());
					
					// The chain is stored only after all three filters have been added to it.
					DatastructuresDomainModel.copyClosure = copyFilters;
				}
				return DatastructuresDomainModel.copyClosure;
			}
		}
		
		/// <summary>
		/// Built in the same way as the copy chain, but from the delete filters, and cached in
		/// removeClosure.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter DeleteClosure
		{
			get
			{
				// Built on first use and reused afterward, shared by all instances.
				if (DatastructuresDomainModel.removeClosure == null)
				{
					global::Microsoft.VisualStudio.Modeling.ChainingElementVisitorFilter removeFilters = new global::Microsoft.VisualStudio.Modeling.ChainingElementVisitorFilter();
					
					// The domain delete filter answers Yes for the child end of every embedding
					// relationship and DoNotCare for everything else. For example, deleting a
					// Record also visits its RecordField children through RecordHasFields, while
					// elements that a Comment references are left to the core filters.
					removeFilters.AddFilter(new ValraLix.Flow.Datastructures.DatastructuresDeleteClosure());
					removeFilters.AddFilter(new global::Microsoft.VisualStudio.Modeling.CoreDeleteClosure());
					removeFilters.AddFilter(new global::Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDeleteClosure());
					
					// The finished chain is cached only after all three delete filters have been
					// added to it.
					DatastructuresDomainModel.removeClosure = removeFilters;
				}
				return DatastructuresDomainModel.removeClosure;
			}
		}
		
		/// <summary>
		/// Maps each element type that CreateElement can build to its switch index. It is null
		/// until the first creation call.
		/// </summary>
		private static global::System.Collections.Generic.Dictionary<global::System.Type, int> createElementMap;
		/// <summary>
		/// Maps each relationship type that CreateElementLink can build to its switch index. It is
		/// null until the first link creation.
		/// </summary>
		private static global::System.Collections.Generic.Dictionary<global::System.Type, int> createElementLinkMap;
		/// <summary>
		/// Holds the single resource manager behind both resource properties.
		/// </summary>
		private static global::System.Resources.ResourceManager resourceManager;
		/// <summary>
		/// Holds the cached copy filter chain, created the first time a copy closure is requested.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter copyClosure;
		/// <summary>
		/// Holds the cached delete filter chain. Its name differs from the DeleteClosure property
		/// that fills it.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter removeClosure;
		#endregion 
		#region Enable/Disable Diagram specific Model Rules
		/// <summary>
		/// Enable the loaded diagram specific rules to execute on the given store.
		/// </summary>
		/// store  The store.
		public static void EnableDiagramRules(global::Microsoft.VisualStudio.Modeling.Store store)
		{
			// A null store is rejected before its rule manager is read.
			if (store == null) throw new global::System.ArgumentNullException("store");
			global::Microsoft.VisualStudio.Modeling.RuleManager ruleManager = store.RuleManager;
			// The seven rule types enabled here are the same seven that DisableDiagramRules turns
			// off. A rule added to one method and not the other would stay in whichever state it
			// was last set to.
			ruleManager.EnableRule(typeof(FixUpDiagram));
			ruleManager.EnableRule(typeof(ConnectorRolePlayerChanged));
			ruleManager.EnableRule(typeof(CompartmentItemAddRule));
			ruleManager.EnableRule(typeof(CompartmentItemDeleteRule));
			ruleManager.EnableRule(typeof(CompartmentItemRolePlayerChangeRule));
			ruleManager.EnableRule(typeof(CompartmentItemRolePlayerPositionChangeRule));
			// After this call all seven rules can fire again for changes made in this store.
			ruleManager.EnableRule(typeof(CompartmentItemChangeRule));
		}
		/// <summary>
		/// Disable the loaded diagram specific rules to execute on the given store.
		/// </summary>
		/// store  The store.
		public static void DisableDiagramRules(global::Microsoft.VisualStudio.Modeling.Store store)
		{
			// Rejects a null store, just as the enabling method does.
			if (store == null) throw new global::System.ArgumentNullException("store");
			global::Microsoft.VisualStudio.Modeling.RuleManager ruleManager = store.RuleManager;
			// While these rules are disabled, changes made to the store do not trigger them.
			// Diagram-related updates that come from these rules stop until EnableDiagramRules is
			// called for the same store.
			ruleManager.DisableRule(typeof(FixUpDiagram));
			ruleManager.DisableRule(typeof(ConnectorRolePlayerChanged));
			ruleManager.DisableRule(typeof(CompartmentItemAddRule));
			ruleManager.DisableRule(typeof(CompartmentItemDeleteRule));
			ruleManager.DisableRule(typeof(CompartmentItemRolePlayerChangeRule));
			ruleManager.DisableRule(typeof(CompartmentItemRolePlayerPositionChangeRule));
			// Disables the last of the seven rules, so the whole set has been turned off.
			ruleManager.DisableRule(typeof(CompartmentItemChangeRule));
		}
		#endregion 
		#region Serialization Helpers
		/// <summary>
		/// Helper method to initialize a XmlSerializationHelper instance.
		/// </summary>
		/// <param name="store">The context store.</param>
		private void InitializeSerialization(global::Microsoft.VisualStudio.Modeling.Store store)
		{
			// Hands the store to the shared DatastructuresSerializationHelper instance. This is
			// the step the constructor relies on to set up serialization for each new store.
			DatastructuresSerializationHelper.Instance.InitializeSerialization(store);
		}
		#endregion
		/// <summary>
		/// Domain Model ID for Datastructures domain model.
		/// Domain Specific Language for editing data structures
		/// </summary>
		public static readonly System.Guid DomainModelId = new System.Guid(0x8a0db6aa, 0xa672, 0x4683, 0xad, 0xb0, 0xdb, 0xbc, 0x70, 0x0d, 0xd5, 0x9c);
	}
	#endregion
}
