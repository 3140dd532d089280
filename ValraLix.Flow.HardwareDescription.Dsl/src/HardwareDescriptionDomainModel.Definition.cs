/*
 * Registers the hardware-description domain model with a Visual Studio Modeling store and supplies
 * the tables and factories the store uses to work with it. The constructor passes a fixed id to
 * the base DomainModel and then sets up serialization for that store. The framework reads the
 * type, property and role tables to build its metadata. It calls CreateElement and
 * CreateElementLink to instantiate classes and links by Type, each through a lazily built
 * Type-to-index map followed by a switch. Copy and delete get chained closure filters, diagram
 * rules are switched on or off as one group, and custom rule types are merged with
 * compartment-mapping rules before the store sees them.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Schema;
using System.Xml.Serialization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

using ValraLix.Flow.HardwareDescription;


#pragma warning disable 437

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// DomainModel HardwareDescriptionDomainModel
	/// Description for ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	[DisplayNameResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[DomainObjectId("504f3a0b-90fb-4e0c-a8f5-68f5c55fb0ef")]
	[DescriptionResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	[DependsOnDomainModel(typeof(global::Microsoft.VisualStudio.Modeling.CoreDomainModel))]
	[DependsOnDomainModel(typeof(global::Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel))]
	public class HardwareDescriptionDomainModel : DomainModel
	{
		#region Constructor

		/// <summary>
		/// The Id of this Domain Model.
		/// </summary>
		public static readonly Guid DomainModelId = new Guid(0x504f3a0b, 0x90fb, 0x4e0c, 0xa8, 0xf5, 0x68, 0xf5, 0xc5, 0x5f, 0xb0, 0xef);

		/// <summary>
		/// Hands the store to the serialization helper's singleton so this model's elements can be
		/// read and written for that store; the constructor is its only caller.
		/// </summary>
		private void InitializeSerialization(Store store)
		{
			HardwareDescriptionSerializationHelper.Instance.InitializeSerialization(store);
		}

		/// <summary>
		/// HardwareDescriptionDomainModel domain model constructor.
		/// </summary>
		public HardwareDescriptionDomainModel(Store store) : 
				base(store, DomainModelId)
		{
			// The call sits in the constructor body, so it runs only after base(store,
			// DomainModelId) has completed. Moving it into a field initializer would make it run
			// before the base constructor, because C# runs field initializers first.
			InitializeSerialization(store);
		}
		#endregion

		#region Generated Domain Model

		#region Base Overload Methods

		#region GetGeneratedDomainTypes

		/// <summary>
		/// Returns all generated domain classes for this Domain Model.
		/// </summary>
		protected sealed override System.Type[] GetGeneratedDomainModelTypes()
		{
			// Every entry is reflected over to register metadata, so a domain class, relationship,
			// shape, connector or rule left out of this array is unknown to the store. The list
			// also holds types that CreateElement cannot build, such as Platform, Port, FieldBase,
			// EnableableDomainClass, EnableableFieldBase, EnableableShapeMappedDomainClass and
			// PortShape; they get metadata here but are not in createElementMap. The rule types at
			// the end are the same ones that EnableDiagramRules and DisableDiagramRules switch.
			return new Type[]
			{
				typeof(Platform),
				typeof(Port),
				typeof(Input),
				typeof(Output),
				typeof(Event),
				typeof(Variable),
				typeof(FieldBase),
				typeof(InputField),
				typeof(OutputField),
				typeof(Parameter),
				typeof(EventField),
				typeof(EnableableDomainClass),
				typeof(EnableableFieldBase),
				typeof(HardwareDescriptionModel),
				typeof(HardwarePlatform),
				typeof(DriverPlatform),
				typeof(DataType),
				typeof(EnableableShapeMappedDomainClass),
				typeof(Comment),
				typeof(PlatformHasVariables),
				typeof(PlatformHasInputs),
				typeof(PlatformHasOutputs),
				typeof(PlatformHasEvents),
				typeof(PortHasParameters),
				typeof(InputHasFields),
				typeof(OutputHasFields),
				typeof(EventHasFields),
				typeof(HardwareDescriptionModelHasPlatforms),
				typeof(HardwareDescriptionModelHasDataTypes),
				typeof(EnableableRelationship),
				typeof(HardwareDescriptionModelHasComments),
				typeof(CommentReferencesEnableableDomainClasses),
				typeof(HardwareDescriptionDiagram),
				typeof(EnableableRelationshipConnector),
				typeof(CommentConnector),
				typeof(HardwareSwimLane),
				typeof(DriverSwimLane),
				typeof(VariableShape),
				typeof(CommentShape),
				typeof(PortShape),
				typeof(InputShape),
				typeof(OutputShape),
				typeof(EventShape),
				typeof(FixUpDiagram),
				typeof(ConnectorRolePlayerChanged),
				typeof(CompartmentItemAddRule),
				typeof(CompartmentItemDeleteRule),
				typeof(CompartmentItemRolePlayerChangeRule),
				typeof(CompartmentItemRolePlayerPositionChangeRule),
				typeof(CompartmentItemChangeRule),
			};
		}

		#endregion
		#region GetGeneratedDomainProperties

		/// <summary>
		/// Returns a DomainPropertyInfo instance for every DomainProperty generated
		/// by this Domain Model.
		/// </summary>
		protected sealed override DomainModel.DomainMemberInfo[] GetGeneratedDomainProperties()
		{
			// Each entry ties a declaring class, a property name string, that property's id
			// constant and the handler type that gets and sets the value. The name string must
			// match the property on that class. One name can occur on several classes, for example
			// Name on Platform, FieldBase, EnableableDomainClass and DataType, or Call on Input,
			// Output, FieldBase and EnableableFieldBase. Each of those has its own id, so
			// properties are told apart by class and id, not by name alone.
			return new DomainModel.DomainMemberInfo[]
			{
				new DomainModel.DomainMemberInfo(typeof(Platform), "Name", Platform.NameDomainPropertyId, typeof(Platform.NamePropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(Platform), "VendorName", Platform.VendorNameDomainPropertyId, typeof(Platform.VendorNamePropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(Platform), "ProductName", Platform.ProductNameDomainPropertyId, typeof(Platform.ProductNamePropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(Platform), "Description", Platform.DescriptionDomainPropertyId, typeof(Platform.DescriptionPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(Platform), "Version", Platform.VersionDomainPropertyId, typeof(Platform.VersionPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(Platform), "VendorUrl", Platform.VendorUrlDomainPropertyId, typeof(Platform.VendorUrlPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(Platform), "ProductUrl", Platform.ProductUrlDomainPropertyId, typeof(Platform.ProductUrlPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(Platform), "Guid", Platform.GuidDomainPropertyId, typeof(Platform.GuidPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(Platform), "UserDescription", Platform.UserDescriptionDomainPropertyId, typeof(Platform.UserDescriptionPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(Platform), "HeaderFile", Platform.HeaderFileDomainPropertyId, typeof(Platform.HeaderFilePropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(Port), "InitCall", Port.InitCallDomainPropertyId, typeof(Port.InitCallPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(Input), "Call", Input.CallDomainPropertyId, typeof(Input.CallPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(Output), "Call", Output.CallDomainPropertyId, typeof(Output.CallPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(Event), "Multiplicity", Event.MultiplicityDomainPropertyId, typeof(Event.MultiplicityPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(Variable), "CallGetter", Variable.CallGetterDomainPropertyId, typeof(Variable.CallGetterPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(Variable), "CallSetter", Variable.CallSetterDomainPropertyId, typeof(Variable.CallSetterPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(Variable), "Type", Variable.TypeDomainPropertyId, typeof(Variable.TypePropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(FieldBase), "Name", FieldBase.NameDomainPropertyId, typeof(FieldBase.NamePropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(FieldBase), "Guid", FieldBase.GuidDomainPropertyId, typeof(FieldBase.GuidPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(FieldBase), "Description", FieldBase.DescriptionDomainPropertyId, typeof(FieldBase.DescriptionPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(FieldBase), "Type", FieldBase.TypeDomainPropertyId, typeof(FieldBase.TypePropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(FieldBase), "Call", FieldBase.CallDomainPropertyId, typeof(FieldBase.CallPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(OutputField), "Optional", OutputField.OptionalDomainPropertyId, typeof(OutputField.OptionalPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(Parameter), "Value", Parameter.ValueDomainPropertyId, typeof(Parameter.ValuePropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(EnableableDomainClass), "Enabled", EnableableDomainClass.EnabledDomainPropertyId, typeof(EnableableDomainClass.EnabledPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(EnableableDomainClass), "Name", EnableableDomainClass.NameDomainPropertyId, typeof(EnableableDomainClass.NamePropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(EnableableDomainClass), "Description", EnableableDomainClass.DescriptionDomainPropertyId, typeof(EnableableDomainClass.DescriptionPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(EnableableDomainClass), "Guid", EnableableDomainClass.GuidDomainPropertyId, typeof(EnableableDomainClass.GuidPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(EnableableFieldBase), "Type", EnableableFieldBase.TypeDomainPropertyId, typeof(EnableableFieldBase.TypePropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(EnableableFieldBase), "Call", EnableableFieldBase.CallDomainPropertyId, typeof(EnableableFieldBase.CallPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(HardwareDescriptionModel), "Version", HardwareDescriptionModel.VersionDomainPropertyId, typeof(HardwareDescriptionModel.VersionPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(HardwarePlatform), "AppName", HardwarePlatform.AppNameDomainPropertyId, typeof(HardwarePlatform.AppNamePropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(DriverPlatform), "CompatibilityInfo", DriverPlatform.CompatibilityInfoDomainPropertyId, typeof(DriverPlatform.CompatibilityInfoPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(DataType), "Name", DataType.NameDomainPropertyId, typeof(DataType.NamePropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(DataType), "CType", DataType.CTypeDomainPropertyId, typeof(DataType.CTypePropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(DataType), "DslType", DataType.DslTypeDomainPropertyId, typeof(DataType.DslTypePropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(Comment), "Text", Comment.TextDomainPropertyId, typeof(Comment.TextPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(EnableableRelationship), "SourceEntry", EnableableRelationship.SourceEntryDomainPropertyId, typeof(EnableableRelationship.SourceEntryPropertyHandler)),
				new DomainModel.DomainMemberInfo(typeof(EnableableRelationship), "TargetEntry", EnableableRelationship.TargetEntryDomainPropertyId, typeof(EnableableRelationship.TargetEntryPropertyHandler)),
			};
		}

		#endregion
		#region GetGeneratedDomainRoles

		/// <summary>
		/// Returns a DomainRoleInfo instance for every DomainRole generated by this Model.
		/// </summary>
		protected sealed override DomainModel.DomainRolePlayerInfo[] GetGeneratedDomainRoles()
		{
			// Thirteen relationships are listed, and each one has exactly two entries here, one
			// per role, pairing the role name string with that relationship's role id constant.
			// The same thirteen relationship types form createElementLinkMap below, so a new
			// relationship needs its two role entries here as well as a link map entry and a
			// switch case.
			return new DomainModel.DomainRolePlayerInfo[]
			{
				new DomainModel.DomainRolePlayerInfo(typeof(PlatformHasVariables), "Platform", PlatformHasVariables.PlatformDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(PlatformHasVariables), "Variable", PlatformHasVariables.VariableDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(PlatformHasInputs), "Platform", PlatformHasInputs.PlatformDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(PlatformHasInputs), "Input", PlatformHasInputs.InputDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(PlatformHasOutputs), "Platform", PlatformHasOutputs.PlatformDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(PlatformHasOutputs), "Output", PlatformHasOutputs.OutputDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(PlatformHasEvents), "Platform", PlatformHasEvents.PlatformDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(PlatformHasEvents), "Event", PlatformHasEvents.EventDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(PortHasParameters), "Port", PortHasParameters.PortDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(PortHasParameters), "Parameter", PortHasParameters.ParameterDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(InputHasFields), "Input", InputHasFields.InputDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(InputHasFields), "InputField", InputHasFields.InputFieldDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(OutputHasFields), "Output", OutputHasFields.OutputDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(OutputHasFields), "OutputField", OutputHasFields.OutputFieldDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(EventHasFields), "Event", EventHasFields.EventDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(EventHasFields), "EventField", EventHasFields.EventFieldDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(HardwareDescriptionModelHasPlatforms), "HardwareDescriptionModel", HardwareDescriptionModelHasPlatforms.HardwareDescriptionModelDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(HardwareDescriptionModelHasPlatforms), "Platform", HardwareDescriptionModelHasPlatforms.PlatformDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(HardwareDescriptionModelHasDataTypes), "HardwareDescriptionModel", HardwareDescriptionModelHasDataTypes.HardwareDescriptionModelDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(HardwareDescriptionModelHasDataTypes), "DataType", HardwareDescriptionModelHasDataTypes.DataTypeDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(EnableableRelationship), "Source", EnableableRelationship.SourceDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(EnableableRelationship), "Target", EnableableRelationship.TargetDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(HardwareDescriptionModelHasComments), "HardwareDescriptionModel", HardwareDescriptionModelHasComments.HardwareDescriptionModelDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(HardwareDescriptionModelHasComments), "Comment", HardwareDescriptionModelHasComments.CommentDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(CommentReferencesEnableableDomainClasses), "Comment", CommentReferencesEnableableDomainClasses.CommentDomainRoleId),
				new DomainModel.DomainRolePlayerInfo(typeof(CommentReferencesEnableableDomainClasses), "EnableableDomainClass", CommentReferencesEnableableDomainClasses.EnableableDomainClassDomainRoleId),
			};
		}

		#endregion
		#region CreateElement

		/// <summary>
		/// Static and built on the first CreateElement call, so every instance of the model shares
		/// one map. The value is an index that only has meaning together with the case labels in
		/// the switch below.
		/// </summary>
		private static Dictionary<Type, int> createElementMap;

		/// <summary>
		/// Creates an element using EPackage structure.
		/// </summary>
		public sealed override ModelElement CreateElement(Partition partition, Type elementType, PropertyAssignment[] propertyAssignments)
		{
			// Checked before the map is touched; a null key would otherwise reach
			// Dictionary.TryGetValue, which also throws ArgumentNullException but names its own
			// key parameter instead of elementType.
			if (elementType == null)
				throw new ArgumentNullException("elementType");

			if (createElementMap == null)
			{
				// The capacity of 30 is only an initial size. Twenty-three entries are added,
				// indices 0 through 22, so the dictionary never has to grow.
				createElementMap = new Dictionary<Type, int>(30);
				// Each index must equal the case label that constructs the same type. For example,
				// Comment is added with 12 and case 12 returns a new Comment. Adding a creatable
				// type takes both a map entry and a matching case; reusing an index would make Add
				// succeed but build the wrong class.
				createElementMap.Add(typeof(Input), 0);
				createElementMap.Add(typeof(Output), 1);
				createElementMap.Add(typeof(Event), 2);
				createElementMap.Add(typeof(Variable), 3);
				createElementMap.Add(typeof(InputField), 4);
				createElementMap.Add(typeof(OutputField), 5);
				createElementMap.Add(typeof(Parameter), 6);
				createElementMap.Add(typeof(EventField), 7);
				createElementMap.Add(typeof(HardwareDescriptionModel), 8);
				createElementMap.Add(typeof(HardwarePlatform), 9);
				createElementMap.Add(typeof(DriverPlatform), 10);
				createElementMap.Add(typeof(DataType), 11);
				createElementMap.Add(typeof(Comment), 12);
				createElementMap.Add(typeof(HardwareDescriptionDiagram), 13);
				createElementMap.Add(typeof(EnableableRelationshipConnector), 14);
				createElementMap.Add(typeof(CommentConnector), 15);
				createElementMap.Add(typeof(HardwareSwimLane), 16);
				createElementMap.Add(typeof(DriverSwimLane), 17);
				createElementMap.Add(typeof(VariableShape), 18);
				createElementMap.Add(typeof(CommentShape), 19);
				createElementMap.Add(typeof(InputShape), 20);
				createElementMap.Add(typeof(OutputShape), 21);
				createElementMap.Add(typeof(EventShape), 22);
			}
			int index;
			// A type that is missing from the map ends in an ArgumentException rather than a null
			// result. That includes types registered in GetGeneratedDomainModelTypes but not
			// mapped, such as Platform or PortShape.
			if (!createElementMap.TryGetValue(elementType, out index))
			{
				// The message text comes from the "UnrecognizedElementType" resource, formatted
				// with the current culture and the type's short Name in place of the placeholder,
				// so the resource string has to contain a matching format item.
				string message = string.Format(CultureInfo.CurrentCulture, SingletonResourceManager.GetString("UnrecognizedElementType"), elementType.Name);
				throw new ArgumentException(message, "elementType");
			}
			// Each case passes the partition and the caller's property assignments straight to the
			// element's constructor, which decides which partition the new element lives in and
			// applies its initial property values.
			switch (index)
			{
				case 0:
					return new Input(partition, propertyAssignments);
				case 1:
					return new Output(partition, propertyAssignments);
				case 2:
					return new Event(partition, propertyAssignments);
				case 3:
					return new Variable(partition, propertyAssignments);
				case 4:
					return new InputField(partition, propertyAssignments);
				case 5:
					return new OutputField(partition, propertyAssignments);
				case 6:
					return new Parameter(partition, propertyAssignments);
				case 7:
					return new EventField(partition, propertyAssignments);
				case 8:
					return new HardwareDescriptionModel(partition, propertyAssignments);
				case 9:
					return new HardwarePlatform(partition, propertyAssignments);
				case 10:
					return new DriverPlatform(partition, propertyAssignments);
				case 11:
					return new DataType(partition, propertyAssignments);
				case 12:
					return new Comment(partition, propertyAssignments);
				case 13:
					return new HardwareDescriptionDiagram(partition, propertyAssignments);
				case 14:
					return new EnableableRelationshipConnector(partition, propertyAssignments);
				case 15:
					return new CommentConnector(partition, propertyAssignments);
				case 16:
					return new HardwareSwimLane(partition, propertyAssignments);
				case 17:
					return new DriverSwimLane(partition, propertyAssignments);
				case 18:
					return new VariableShape(partition, propertyAssignments);
				case 19:
					return new CommentShape(partition, propertyAssignments);
				case 20:
					return new InputShape(partition, propertyAssignments);
				case 21:
					return new OutputShape(partition, propertyAssignments);
				case 22:
					return new EventShape(partition, propertyAssignments);
				// Reached only when the map holds an index that has no case. With the 23 entries
				// mapped to cases 0 through 22 this cannot happen, but a map entry added without
				// its case would make the method return null.
				default:
					return null;
			}
		}

		#endregion
		#region CreateElementLink

		/// <summary>
		/// Static, lazily built map for relationship types; it works like createElementMap, and its
		/// indices must match the cases in the link switch below.
		/// </summary>
		private static Dictionary<Type, int> createElementLinkMap;

		/// <summary>
		/// Creates an element link using EPackage structure.
		/// </summary>
		public sealed override ElementLink CreateElementLink(Partition partition, Type elementLinkType, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			if (elementLinkType == null)
				throw new ArgumentNullException("elementLinkType");
			// Role assignments are required because every link is built from its role players.
			// propertyAssignments is not checked here and is passed on to the link constructor as
			// given.
			if(roleAssignments == null)
				throw new ArgumentNullException("roleAssignments");

			if (createElementLinkMap == null)
			{
				// Thirteen link types get indices 0 through 12, so the capacity of 13 exactly fits
				// the entries added.
				createElementLinkMap = new Dictionary<Type, int>(13);
				createElementLinkMap.Add(typeof(PlatformHasVariables), 0);
				createElementLinkMap.Add(typeof(PlatformHasInputs), 1);
				createElementLinkMap.Add(typeof(PlatformHasOutputs), 2);
				createElementLinkMap.Add(typeof(PlatformHasEvents), 3);
				createElementLinkMap.Add(typeof(PortHasParameters), 4);
				createElementLinkMap.Add(typeof(InputHasFields), 5);
				createElementLinkMap.Add(typeof(OutputHasFields), 6);
				createElementLinkMap.Add(typeof(EventHasFields), 7);
				createElementLinkMap.Add(typeof(HardwareDescriptionModelHasPlatforms), 8);
				createElementLinkMap.Add(typeof(HardwareDescriptionModelHasDataTypes), 9);
				createElementLinkMap.Add(typeof(EnableableRelationship), 10);
				createElementLinkMap.Add(typeof(HardwareDescriptionModelHasComments), 11);
				createElementLinkMap.Add(typeof(CommentReferencesEnableableDomainClasses), 12);
			}
			int index;
			// An unmapped link type raises an ArgumentException whose text comes from the
			// "UnrecognizedElementLinkType" resource, with the type's short Name filled in under
			// the current culture.
			if (!createElementLinkMap.TryGetValue(elementLinkType, out index))
			{
				string message = string.Format(CultureInfo.CurrentCulture, SingletonResourceManager.GetString("UnrecognizedElementLinkType"), elementLinkType.Name);
				throw new ArgumentException(message, "elementLinkType");
			}
			// Each case forwards the partition, the role assignments and the property assignments
			// to the matching link class's constructor; for example, index 10 builds an
			// EnableableRelationship.
			switch(index)
			{
				case 0:
					return new PlatformHasVariables(partition, roleAssignments, propertyAssignments);
				case 1:
					return new PlatformHasInputs(partition, roleAssignments, propertyAssignments);
				case 2:
					return new PlatformHasOutputs(partition, roleAssignments, propertyAssignments);
				case 3:
					return new PlatformHasEvents(partition, roleAssignments, propertyAssignments);
				case 4:
					return new PortHasParameters(partition, roleAssignments, propertyAssignments);
				case 5:
					return new InputHasFields(partition, roleAssignments, propertyAssignments);
				case 6:
					return new OutputHasFields(partition, roleAssignments, propertyAssignments);
				case 7:
					return new EventHasFields(partition, roleAssignments, propertyAssignments);
				case 8:
					return new HardwareDescriptionModelHasPlatforms(partition, roleAssignments, propertyAssignments);
				case 9:
					return new HardwareDescriptionModelHasDataTypes(partition, roleAssignments, propertyAssignments);
				case 10:
					return new EnableableRelationship(partition, roleAssignments, propertyAssignments);
				case 11:
					return new HardwareDescriptionModelHasComments(partition, roleAssignments, propertyAssignments);
				case 12:
					return new CommentReferencesEnableableDomainClasses(partition, roleAssignments, propertyAssignments);
				// Not reachable with the current 13 entries and cases 0 through 12; a map entry
				// added without a case would lead here and return null.
				default:
					return null;
			}
		}

		#endregion
		#region SingletonResourceManager

		/// <summary>
		/// The base name of this model's resources.
		/// </summary>
		public const string ResourceBaseName = "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx";

		/// <summary>
		/// Backing field for SingletonResourceManager. It stays null until the first read of that
		/// property and is shared by every instance.
		/// </summary>
		private static System.Resources.ResourceManager resourceManager;

		/// <summary>
		/// Reference to this Domain Model's ResourceManager.
		/// </summary>
		public override System.Resources.ResourceManager ResourceManager
		{
			// The instance property simply returns the static singleton, so the framework and the
			// static error paths in CreateElement and CreateElementLink read from one manager.
			[DebuggerStepThrough]
			get { return SingletonResourceManager; }
		}

		/// <summary>
		/// Reference to this Domain Model's ResourceManager.
		/// </summary>
		public static System.Resources.ResourceManager SingletonResourceManager
		{
			[DebuggerStepThrough]
			get
			{
				if (resourceManager == null)
				{
					// Resources are looked up under ResourceBaseName in the assembly that defines
					// this class. That is the same base name the DisplayNameResource and
					// DescriptionResource attributes on the class point to.
					resourceManager = new System.Resources.ResourceManager(ResourceBaseName, typeof(HardwareDescriptionDomainModel).Assembly);
				}
				return resourceManager;
			}
		}

		#endregion
		#region GetClosureFilter

		/// <summary>
		/// Returns ElementVisitorFilter based on closure type.
		/// </summary>
		public override IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> rootElements)
		{
			// Only copy and delete closures are supplied by this model. Every other ClosureType
			// value falls through to the base implementation together with the root elements.
			switch (type)
			{
				case ClosureType.CopyClosure:
					return CopyClosure; 
				case ClosureType.DeleteClosure:
					return DeleteClosure; 
			}
			return base.GetClosureFilter(type, rootElements);
		}

		#region CopyClosure

		/// <summary>
		/// Cached chain built by the first read of CopyClosure and reused by every later copy,
		/// whatever elements are being copied.
		/// </summary>
		private static IElementVisitorFilter copyClosure;

		private static IElementVisitorFilter CopyClosure
		{
			get
			{
				if (copyClosure == null)
				{
					// Filters are added in a fixed order: this model's own copy closure first,
					// then the core modeling closure, then the design-surface closure. The
					// chaining filter consults them in that order when it decides which elements
					// join a copy.
					ChainingElementVisitorFilter copyFilter = new ChainingElementVisitorFilter();
					copyFilter.AddFilter(new HardwareDescriptionCopyClosure());
					copyFilter.AddFilter(new CoreCopyClosure());
					copyFilter.AddFilter(new CoreDesignSurfaceCopyClosure()); 
					copyClosure = copyFilter;
				}
				return copyClosure;
			}
		}

		#endregion
		#region DeleteClosure

		/// <summary>
		/// Cached chain for DeleteClosure, filled on its first read and reused after that.
		/// </summary>
		private static IElementVisitorFilter removeClosure;

		private static IElementVisitorFilter DeleteClosure
		{
			get
			{
				if (removeClosure == null)
				{
					// Same order as the copy chain: this model's delete closure first, then the
					// core and design-surface delete closures. Together they decide which related
					// elements are removed along with a deleted element.
					ChainingElementVisitorFilter removeFilter = new ChainingElementVisitorFilter();
					removeFilter.AddFilter(new HardwareDescriptionDeleteClosure());
					removeFilter.AddFilter(new CoreDeleteClosure());
					removeFilter.AddFilter(new CoreDesignSurfaceDeleteClosure()); 
					removeClosure = removeFilter;
				}
				return removeClosure;
			}
		}

		#endregion
		#endregion

		#region EnableDiagramRules

		/// <summary>
		/// EnableDiagramRules - This function enables the less time critical diagram rules.  It should
		/// be called when the diagram is initially loaded.
		/// </summary>
		public static void EnableDiagramRules(Store store)
		{
			// The store is required because the rules are switched through its RuleManager, which
			// makes enabling apply to that one store only.
			if (store == null)
				throw new ArgumentNullException("store");
			// Enables the seven diagram rule types that also close the list in
			// GetGeneratedDomainModelTypes. They fix up shapes, connectors and compartment items
			// as model elements are added, changed, moved or deleted.
			RuleManager ruleManager = store.RuleManager;
			ruleManager.EnableRule(typeof(FixUpDiagram));
			ruleManager.EnableRule(typeof(ConnectorRolePlayerChanged));
			ruleManager.EnableRule(typeof(CompartmentItemAddRule));
			ruleManager.EnableRule(typeof(CompartmentItemDeleteRule));
			ruleManager.EnableRule(typeof(CompartmentItemRolePlayerChangeRule));
			ruleManager.EnableRule(typeof(CompartmentItemRolePlayerPositionChangeRule));
			ruleManager.EnableRule(typeof(CompartmentItemChangeRule));
		}

		/// <summary>
		/// DisableDiagramRules - This function disables the less time critical diagram rules.
		/// </summary>
		public static void DisableDiagramRules(Store store)
		{
			// Uses the same null check as EnableDiagramRules, because the rules are switched on a
			// particular store's RuleManager.
			if (store == null)
				throw new ArgumentNullException("store");
			RuleManager ruleManager = store.RuleManager;
			// Disables exactly the seven rules that EnableDiagramRules enables. While they are
			// off, changes to model elements do not get the diagram fix-ups those rules apply,
			// until EnableDiagramRules runs again.
			ruleManager.DisableRule(typeof(FixUpDiagram));
			ruleManager.DisableRule(typeof(ConnectorRolePlayerChanged));
			ruleManager.DisableRule(typeof(CompartmentItemAddRule));
			ruleManager.DisableRule(typeof(CompartmentItemDeleteRule));
			ruleManager.DisableRule(typeof(CompartmentItemRolePlayerChangeRule));
			ruleManager.DisableRule(typeof(CompartmentItemRolePlayerPositionChangeRule));
			ruleManager.DisableRule(typeof(CompartmentItemChangeRule));
		}

		#endregion
		#region GetCustomDomainModelTypes

		/// <summary>
		/// Returns all Domain Model types declared in custom code.
		/// </summary>
		protected override Type[] GetCustomDomainModelTypes()
		{
			// Rule types that are not generated by this model: data-type add, delete and change
			// rules, a rule for changes to OutputField's Optional property, and a rule that reacts
			// to the Enabled value.
			var cm = new Type[]
			{
				typeof(DataTypeAddRule),
				typeof(DataTypeDeleteRule),
				typeof(DataTypeChangeRule),
				typeof(OutputFieldOptionalChanged),
				typeof(EnabledChangeColorChangeRule),
			};

			// The custom list and this model are handed to the compartment-mapping utility, and
			// its result, not cm itself, is what the framework receives. So a rule reaches the
			// store only if that result contains it.
			var rdtt = global::ValraLix.Dsl.CompartmentMapping.CompartmentMappingUtil.AllCompartmentMappingRules(this, cm);

			return rdtt;
		}

		#endregion
		#endregion
		#endregion
	}
}
