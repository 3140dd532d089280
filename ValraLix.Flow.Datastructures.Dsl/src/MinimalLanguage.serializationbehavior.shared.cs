/*
 * Tells the modeling framework which XML serializer class handles each domain class, relationship,
 * shape and diagram, and which XML namespace belongs to this domain model. The abstract base
 * builds both lists lazily into static fields on first access and hands out read-only views of
 * them, so every instance shares the same lists once they are built. Custom serializers come from
 * an overridable property and are appended after the built-in entries. The sealed derived class
 * exposes one lazily created instance through Instance, and its private constructor means no other
 * code can create more.
 */
namespace ValraLix.Flow.Datastructures
{
	using Microsoft.VisualStudio.Modeling;
	using System.Collections.Generic;

	/// <summary>
	/// Serialization behavior for the Datastructures domain model.
	/// </summary>
	public abstract partial class DatastructuresSerializationBehaviorBase : DomainXmlSerializationBehavior
	{
		/// <summary>
		/// DomainModelXmlNamespace
		/// </summary>
		public const string DomainModelXmlNamespace = "http://schemas.microsoft.com/dsltools/Datastructures";

		/// <summary>
		/// Serializer directory.
		/// </summary>
		private static List<DomainXmlSerializerDirectoryEntry> serializerTypes;

		/// <summary>
		/// Shared collection of namespace information.
		/// </summary>
		private static List<DomainXmlSerializerNamespaceEntry> namespaceEntries;

		/// <summary>
		/// Constructor.
		/// </summary>
		protected DatastructuresSerializationBehaviorBase() : base()
		{
		}
	
		/// <summary>
		/// Collection of custom DomainXmlSerializerDirectoryEntries. Override CustomSerializerTypes to use custom serializers.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected virtual System.Collections.ObjectModel.ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> CustomSerializerTypes
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Null means there are no custom serializers. AllSerializers treats null as a
				// count of zero and appends nothing. Override this in a derived class to add
				// entries.
				return null;
			}
		}

		/// <summary>
		/// Collection of DomainXmlSerializerDirectoryEntries.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public override System.Collections.ObjectModel.ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers
		{
			get
			{
				// The list is static, so it is built once and then shared. CustomSerializerTypes
				// is read only during that first build, so custom entries that any instance
				// returns later are never added.
				if (serializerTypes == null)
				{
	   			    System.Collections.ObjectModel.ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> customSerializerTypes = this.CustomSerializerTypes; 
					// A null collection counts as zero. For example, null gives 0 and a collection
					// of three custom entries gives 3.
					int customTypeCount = customSerializerTypes==null?0:customSerializerTypes.Count; 
					// Capacity is the 32 built-in entries added below plus the custom count. With
					// 3 custom entries the list starts at 35, so none of the adds ever resizes it.
					serializerTypes = new List<DomainXmlSerializerDirectoryEntry>(32+customTypeCount); 
					// Each entry pairs a domain class id with the serializer type that the
					// directory returns for that id. Relationships, shapes, connectors and the
					// diagram are registered the same way as model classes.
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(BaseDomainClass.DomainClassId, typeof(BaseDomainClassSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DatastructureModel.DomainClassId, typeof(DatastructureModelSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ExternalVisibleDomainClass.DomainClassId, typeof(ExternalVisibleDomainClassSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Variable.DomainClassId, typeof(VariableSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Record.DomainClassId, typeof(RecordSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(OutputEvent.DomainClassId, typeof(OutputEventSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Function.DomainClassId, typeof(FunctionSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(OptionalField.DomainClassId, typeof(OptionalFieldSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Parameter.DomainClassId, typeof(ParameterSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ReturnValue.DomainClassId, typeof(ReturnValueSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(FieldBase.DomainClassId, typeof(FieldBaseSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Comment.DomainClassId, typeof(CommentSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(RecordField.DomainClassId, typeof(RecordFieldSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(OutputEventField.DomainClassId, typeof(OutputEventFieldSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(FunctionHasParameters.DomainClassId, typeof(FunctionHasParametersSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(FunctionHasReturnValues.DomainClassId, typeof(FunctionHasReturnValuesSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DatastructureModelHasVariables.DomainClassId, typeof(DatastructureModelHasVariablesSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DatastructureModelHasOutputEvents.DomainClassId, typeof(DatastructureModelHasOutputEventsSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DatastructureModelHasFunctions.DomainClassId, typeof(DatastructureModelHasFunctionsSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DatastructureModelHasRecords.DomainClassId, typeof(DatastructureModelHasRecordsSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DatastructureModelHasComments.DomainClassId, typeof(DatastructureModelHasCommentsSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CommentReferencesBaseDomainClasses.DomainClassId, typeof(CommentReferencesBaseDomainClassesSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(RecordHasFields.DomainClassId, typeof(RecordHasFieldsSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(OutputEventHasFields.DomainClassId, typeof(OutputEventHasFieldsSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(VariableShape.DomainClassId, typeof(VariableShapeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(PortShape.DomainClassId, typeof(PortShapeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(RecordShape.DomainClassId, typeof(RecordShapeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(OutputEventShape.DomainClassId, typeof(OutputEventShapeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(FunctionShape.DomainClassId, typeof(FunctionShapeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CommentShapeBase.DomainClassId, typeof(CommentShapeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CommentConnector.DomainClassId, typeof(CommentConnectorSerializer)));
					// Maps the diagram class to DatastructuresDiagramSerializer. That serializer
					// looks up the serializers of derived diagram classes through this same
					// directory by class id.
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(DatastructuresDiagram.DomainClassId, typeof(DatastructuresDiagramSerializer)));
					 // Custom entries go after all 32 built-in ones. They are appended to the list
					 // rather than put in place of any built-in entry.
					 if (customTypeCount > 0) 
					 { 
					  serializerTypes.AddRange(customSerializerTypes); 
				     } 
				}
				// Each call wraps the shared static list in a new read-only view. Callers cannot
				// add to the list through the view.
				return serializerTypes.AsReadOnly();
			}
		}

		/// <summary>
		/// IEnumerable of DomainXmlSerializerNamespaceEntries.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public override System.Collections.ObjectModel.ReadOnlyCollection<DomainXmlSerializerNamespaceEntry> AllNamespaces
		{
			get
			{
				// Like the serializer list, this is built on first access and then shared by every
				// instance.
				if (namespaceEntries == null)
				{
					namespaceEntries = new List<DomainXmlSerializerNamespaceEntry>();
					// The only entry pairs the DomainModelXmlNamespace constant with the
					// DatastructuresDomainModel type.
					namespaceEntries.Add(new DomainXmlSerializerNamespaceEntry(DomainModelXmlNamespace, typeof(DatastructuresDomainModel)));
				}
				return namespaceEntries.AsReadOnly();
			}

		}
	}

	/// <summary>
	/// Serialization behavior for the Datastructures domain model.
	/// </summary>
	public sealed partial class DatastructuresSerializationBehavior : DatastructuresSerializationBehaviorBase
	{
		/// <summary>
		/// Singleton instance.
		/// </summary>
		private static DatastructuresSerializationBehavior instance;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public static DatastructuresSerializationBehavior Instance
		{
			get
			{
				// Created on the first read and returned on every later read.
				if (instance == null) instance = new DatastructuresSerializationBehavior();
				return instance;
			}
		}
		/// <summary>
		/// Private, so no code outside this class can create an instance; other code gets the
		/// shared one through Instance.
		/// </summary>
		private DatastructuresSerializationBehavior() : base() {}
	}
}
