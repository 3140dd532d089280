using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ValraLix.Dsl.DynamicProperties;
using ValraLix.Dsl.Runtime;
using ValraLix.Flow.DataFlow.Update;
using ValraLix.Flow.DataTypes;
using ValraLix.Flow.Datastructures.Data;
using ValraLix.Flow.Datastructures.DataService;
using ValraLix.Flow.HardwareDescription.Data;
using ValraLix.Flow.HardwareDescription.DataService;
using ValraLix.VsxTools;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ValraLix.Flow.DataFlow
{


	/// <summary>
	/// Defines a diagram document view for diagrams of type DataFlow.
	/// </summary>
	internal class DataFlowDocView : DataFlowDocViewBase
	{
		#region toolbox tab names

		/// <summary>
		/// Enum that contains the used toolbox tab names.
		/// </summary>
		private enum ToolboxTabNames
		{
			/// <summary>
			/// Contains the variable declaration tool.
			/// </summary>
			Variables,

			/// <summary>
			/// Contains the output declaration tool.
			/// </summary>
			Outputs,

			/// <summary>
			/// Contains the input declaration tool.
			/// </summary>
			Inputs,

			/// <summary>
			/// Contains the event declaration tool.
			/// </summary>
			Events,
		}
		#endregion

		#region variables

		#region constants

		/// <summary>
		/// Name of dummy tool for initial refresh of tab.
		/// </summary>
		private const string PLACEHOLDER_NAME = "Placeholder";

		/// <summary>
		/// Name of the dynamicly created toolbar which contains the datastructure.
		/// </summary>
		private const string DATASTRUCTURES_TOOLBOX_NAME = "Custom Datastructures";
		#endregion

		#region errorList

		/// <summary>
		/// Task list that displays all errors found during update of references.
		/// </summary>
		private ErrorListProvider errorList;
		#endregion

		/// <summary>
		/// Key that is applied to all toolbox items of the current diagramm.
		/// It allows other diagrams loaded in the same visual studio instance to
		/// hide elements that are not availble in this diagram.
		/// </summary>
		private string ToolboxItemKey;

		/// <summary>
		/// Management interface for editing toolboxes of VisualStudio.
		/// </summary>
		private IVsToolbox2 vsToolbox2;

		/// <summary>
		/// Needed for management of tools inside VisualStudios toolbox.
		/// </summary>
		private System.Drawing.Design.IToolboxService toolboxService;

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="DataFlowDocView"/> class.
		/// </summary>
		/// <param name="docData">The modeling document data.</param>
		/// <param name="serviceProvider">The service provider.</param>
		public DataFlowDocView(ModelingDocData docData, IServiceProvider serviceProvider) :
			base(docData, serviceProvider)
		{
		}

		/// <summary>
		/// Called after the window frame has been loaded up and 
		/// all frame components are instantiated. 
		/// </summary>
		protected override void OnCreate()
		{
			base.OnCreate();

			vsToolbox2 = GetService(typeof(SVsToolbox)) as IVsToolbox2;
			Debug.Assert(vsToolbox2 != null, "IVsToolbox2");

			toolboxService = GetService(typeof(System.Drawing.Design.IToolboxService)) as System.Drawing.Design.IToolboxService;
			Debug.Assert(toolboxService != null, "IToolboxService");
			try
			{
				HierarchyItem hierarchyItem = GetHierarchyItem();

				if (hierarchyItem != null)
				{
					string prefix = "UNKNOWN";
					HierarchyItem hierarchyItemRoot = hierarchyItem.GetRoot();

					if (hierarchyItemRoot != null)
						prefix = hierarchyItemRoot.Name;

					// The key ties every tool created here to the root hierarchy item's name, so
					// diagrams from other roots filter these tools out; "UNKNOWN" is used when
					// there is no root.
					ToolboxItemKey = "DataFlow.1.0." + prefix;

					// A separate store is used so that building tool prototypes never touches the
					// document's own store or its undo history.
					using (Store myStore = new Store(this /* IServiceProvider */,
										typeof(Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel),
										typeof(DataFlowDomainModel)))
					{
						Transaction t = myStore.TransactionManager.BeginTransaction("CreateToolboxItems");
						try
						{
							CreateDatastructureToolbar(myStore, hierarchyItem);
							CreateHardwareToolbar(myStore, hierarchyItem);
							// The store only exists to build prototypes; they are copied out by
							// CreatePrototype, so rolling back leaves nothing behind in the
							// throwaway store.
							t.Rollback();
						}
						finally
						{
							if (t != null)
								t.Dispose();
						}
					}
				}
				// Runs after both toolbars are built so that tabs left holding only the
				// placeholder can be removed.
				RemoveEmptyDummyTabs();
			}
			catch (Exception e)
			{
				Debug.Fail(e.Message, e.ToString());
				throw;
			}
			// The services are only needed while the toolbox is built, so the references are
			// dropped once OnCreate is done.
			vsToolbox2 = null;
			toolboxService = null;
		}

		#region toolboxitems

		/// <summary>
		/// Creates all toolbox items for datastructures used by the current dataflow.
		/// All new tools are put into the toolbar with the name 'Custom Datastructures'.
		/// </summary>
		/// <param name="store">The store.</param>
		/// <param name="hierarchyItem">The hierarchy item of the directory</param>
		private void CreateDatastructureToolbar(Store store, HierarchyItem hierarchyItem)
		{
			ValraLix.Flow.Datastructures.DataService.IDatastructureDataService datastructureEditorService = GetService(typeof(SDatastructureDataService)) as ValraLix.Flow.Datastructures.DataService.IDatastructureDataService;
			Debug.Assert(datastructureEditorService != null, "IDatastructureDataService");

			DatastructureModelData datastructureData = datastructureEditorService.GetAllDatastructures(hierarchyItem.VsHierarchy);

			vsToolbox2.AddTab(DATASTRUCTURES_TOOLBOX_NAME);
			Dictionary<string, ModelingToolboxItem> OldItems =
				GetVersionedModelingToolboxItems(DATASTRUCTURES_TOOLBOX_NAME);

			// The placeholder keeps the tab from being empty while its tools are rebuilt; taking
			// it out of OldItems keeps the removal loop below from deleting it.
			AddDummyToolboxItem(DATASTRUCTURES_TOOLBOX_NAME, OldItems);

			foreach (OutputEventData output in datastructureData.OutputEvents)
				AddToolboxItem(DATASTRUCTURES_TOOLBOX_NAME, output.Name,
					CreateElementToolPrototype(store, output),
					Resources.EventSmall,
					OldItems, output.ModelVersion, ToolboxItemKey);

			foreach (RecordData record in datastructureData.Records)
				AddToolboxItem(DATASTRUCTURES_TOOLBOX_NAME, record.Name,
					CreateElementToolPrototype(store, record),
					Resources.RecordSmall,
					OldItems, record.ModelVersion, ToolboxItemKey);

			foreach (ValraLix.Flow.Datastructures.Data.VariableData variable in datastructureData.Variables)
				AddToolboxItem(DATASTRUCTURES_TOOLBOX_NAME, variable.Name,
					CreateElementToolPrototype(store, variable),
					Resources.VariableSmall, OldItems, variable.ModelVersion, ToolboxItemKey);

			foreach (FunctionData function in datastructureData.Functions)
				AddToolboxItem(DATASTRUCTURES_TOOLBOX_NAME, function.Name,
					CreateElementToolPrototype(store, function),
					Resources.FunctionSmall,
					OldItems, function.ModelVersion, ToolboxItemKey);

			// Whatever is still in OldItems matched no current datastructure, so it is removed
			// from the tab.
			foreach (VersionedModelingToolboxItem item in OldItems.Values)
				toolboxService.RemoveToolboxItem(item, DATASTRUCTURES_TOOLBOX_NAME);
		}

		/// <summary>
		/// Creates all toolbox items for variables, event declarations, inputs and outputs
		/// defined in the used hardware descriptions.
		/// </summary>
		/// <param name="store">The store.</param>
		/// <param name="hierarchyItem">The hierarchy item of the directory</param>
		private void CreateHardwareToolbar(Store store, HierarchyItem hierarchyItem)
		{
			ValraLix.Flow.HardwareDescription.DataService.IHardwareDescriptionDataService hardwareDescriptionService = GetService(typeof(SHardwareDescriptionDataService)) as ValraLix.Flow.HardwareDescription.DataService.IHardwareDescriptionDataService;
			Debug.Assert(hardwareDescriptionService != null, "IHardwareDescriptionDataService");

			ValraLix.Flow.HardwareDescription.Data.HardwareDescriptionModelData data;
			try
			{
				data = hardwareDescriptionService.GetHardwareDescription(hierarchyItem.VsHierarchy);
			}
			catch (WrongNumberOfHardwareDescriptionException e)
			{
				// When the hardware description cannot be loaded, the user is told and the
				// hardware tabs are left untouched; the datastructure tab has already been built
				// by then.
				MessageBox.Show(e.Message, "Error loading Dataflow", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			Dictionary<string, Dictionary<string, ModelingToolboxItem>> OldItems = new Dictionary<string, Dictionary<string, ModelingToolboxItem>>();

			foreach (string tabname in Enum.GetNames(typeof(ToolboxTabNames)))
			{
				// AddTab is called only when the tab is missing, so an existing tab keeps its
				// tools for reuse.
				if (!vsToolbox2.GetTabs().Contains<string>(tabname))
				{
					vsToolbox2.AddTab(tabname);
				}
				OldItems.Add(tabname, GetVersionedModelingToolboxItems(tabname));
				AddDummyToolboxItem(tabname, OldItems[tabname]);
			}

			foreach (PlatformData entry in data.Platforms)
			{
				// Inputs and outputs are offered only when enabled and when at least one of their
				// fields is enabled, because only enabled fields go into the prototype.
				foreach (InputData input in entry.Inputs.Where(x => x.Enabled && x.Fields.Any(f => f.Enabled)))

					AddToolboxItem(ToolboxTabNames.Inputs.ToString(), input.Name, input.Description,
						CreateElementToolPrototype(store, input),
						Resources.InputSmall, OldItems[ToolboxTabNames.Inputs.ToString()], input.ModelVersion, ToolboxItemKey);

				foreach (OutputData output in entry.Outputs.Where(x => x.Enabled && x.Fields.Any(f => f.Enabled)))

					AddToolboxItem(ToolboxTabNames.Outputs.ToString(), output.Name, output.Description,
						CreateElementToolPrototype(store, output),
						Resources.OutputSmall, OldItems[ToolboxTabNames.Outputs.ToString()], output.ModelVersion, ToolboxItemKey);

				foreach (EventData evente in entry.Events.Where(x => x.Enabled))

					AddToolboxItem(ToolboxTabNames.Events.ToString(), evente.Name, evente.Description,
						CreateElementToolPrototype(store, evente, data),
						Resources.EventSmall, OldItems[ToolboxTabNames.Events.ToString()], evente.ModelVersion, ToolboxItemKey);

				foreach (ValraLix.Flow.HardwareDescription.Data.VariableData variable in entry.Variables.Where(x => x.Enabled))

					AddToolboxItem(ToolboxTabNames.Variables.ToString(), variable.Name, variable.Description,
						CreateElementToolPrototype(store, variable), Resources.VariableSmall, 
						OldItems[ToolboxTabNames.Variables.ToString()], variable.ModelVersion, ToolboxItemKey);
			}

			// Tools left over in any tab matched no enabled hardware element and are removed.
			foreach (string tabkey in Enum.GetNames(typeof(ToolboxTabNames)))
			{
				foreach (VersionedModelingToolboxItem item in OldItems[tabkey].Values)
					toolboxService.RemoveToolboxItem(item, tabkey);
			}
		}

		/// <summary>
		/// Adds a new element toolbox item to the toolbox.
		/// </summary>
		/// <param name="toolboxTabName">Name of the toolbox tab.</param>
		/// <param name="itemName">The name of the new toolbox item.</param>
		/// <param name="prototype">The prototype of the item.</param>
		/// <param name="bitmap">The bitmap.</param>
		/// <param name="oldItems">Items to reuse but also to delete if they do not originate the datastructure.</param>
		/// <param name="currentVersion">The current versiom of the datastructure.</param>
		/// <param name="toolboxItemKey">The toolbox item key.</param>
		private void AddToolboxItem(string toolboxTabName, string itemName, ElementGroupPrototype prototype,
			Bitmap bitmap, Dictionary<string, ModelingToolboxItem> oldItems, int currentVersion, string toolboxItemKey)
		{
			this.AddToolboxItem(toolboxTabName, itemName, null, prototype, bitmap, oldItems, currentVersion, toolboxItemKey);
		}

		/// <summary>
		/// Adds a new element toolbox item to the toolbox.
		/// </summary>
		/// <param name="toolboxTabName">Name of the toolbox tab.</param>
		/// <param name="itemName">The name of the new toolbox item.</param>
		/// <param name="toolTip">A descritiv text that gets displayed in a tool tip.</param>
		/// <param name="prototype">The prototype.</param>
		/// <param name="bitmap">The bitmap.</param>
		/// <param name="oldItems">Items to reuse but also to delete if they do not originate the datastructure.</param>
		/// <param name="currentVersion">The current versiom of the datastructure.</param>
		/// <param name="toolboxItemKey">The toolbox item key.</param>
		private void AddToolboxItem(string toolboxTabName, string itemName, string toolTip, ElementGroupPrototype prototype,
			Bitmap bitmap, Dictionary<string, ModelingToolboxItem> oldItems, int currentVersion, string toolboxItemKey)
		{
			// A null tooltip becomes an empty string before the tool item is built.
			if (toolTip == null)
				toolTip = String.Empty;
			VersionedModelingToolboxItem myOld = null;
			// The existing tool is always taken out of oldItems, even when it is replaced, so the
			// removal pass in the caller does not remove it a second time.
			if (oldItems.ContainsKey(itemName))
			{
				myOld = oldItems[itemName] as VersionedModelingToolboxItem;
				oldItems.Remove(itemName);
				// A tool with the same version is kept as it is, which avoids rebuilding an
				// unchanged prototype.
				if (myOld != null && myOld.ModelVersion == currentVersion)
				{
					//Reuse Tool
					return;
				}
			}

			VersionedModelingToolboxItem Item =
							new VersionedModelingToolboxItem(
								itemName,
								1,
								itemName,
								bitmap,
								toolboxTabName,
								toolboxTabName, "f1help",
								toolTip,
								prototype,
								new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(toolboxItemKey, ToolboxItemFilterType.Require) });
			// Transient items are not kept in the toolbox after the session, so they are rebuilt
			// each time a diagram opens.
			Item.IsTransient = true;
			Item.ModelVersion = currentVersion;
			Item.Project = toolboxItemKey;
			// The outdated tool is removed just before its replacement is added, so the tab never
			// holds two tools with the same name.
			if (myOld != null)
				toolboxService.RemoveToolboxItem(myOld, toolboxTabName);
			toolboxService.AddToolboxItem(Item, toolboxTabName);
		}

		#region CreateElementToolPrototype

		/// <summary>
		/// Creates the element tool prototype for an input.
		/// </summary>
		/// <param name="store">The store.</param>
		/// <param name="data">The data.</param>
		private static ElementGroupPrototype CreateElementToolPrototype(Store store, InputData data)
		{
			ElementGroup inputGroup = new ElementGroup(store.DefaultPartition);

			Input input = (Input)store.ElementFactory.CreateElement(Input.DomainClassId);
			input.Name = data.Name;
			input.Description = data.Description;
			input.Guid = data.Guid;

			foreach (InputFieldData inputfield in data.Fields.Where(x => x.Enabled))
			{
				Field field = new Field(store.DefaultPartition);
				field.Name = inputfield.Name;
				field.Guid = inputfield.Guid;
				field.Description = inputfield.Description;
				field.Type = inputfield.Type;
				input.Fields.Add(field);
			}

			inputGroup.AddGraph(input, true);
			ElementGroupPrototype p = inputGroup.CreatePrototype();
			return p;
		}

		/// <summary>
		/// Creates the element tool prototype for a variable.
		/// </summary>
		/// <param name="store">The store.</param>
		/// <param name="data">The data.</param>
		private static ElementGroupPrototype CreateElementToolPrototype(Store store, ValraLix.Flow.HardwareDescription.Data.VariableData data)
		{
			ElementGroup variableGroup = new ElementGroup(store.DefaultPartition);

			Variable variable = (Variable)store.ElementFactory.CreateElement(Variable.DomainClassId);
			variable.Name = data.Name;
			variable.Description = data.Description;
			variable.Guid = data.Guid;
			// The type is cloned so the prototype does not share a type object with the hardware
			// description data.
			variable.Type = data.Type != null ? data.Type.Clone() : null;
			// Variables from a hardware description are never externally writable or visible;
			// their access comes only from the readable and writable flags.
			variable.ExternalWritable = false;
			variable.ExternalVisible = false;
			variable.Readable = data.IsReadable;
			variable.Writable = data.IsWritable;
			variable.FromHardwareDescription = true;

			variableGroup.AddGraph(variable, true);
			return variableGroup.CreatePrototype();
		}

		/// <summary>
		/// Creates the element tool prototype for an event type.
		/// </summary>
		/// <param name="store">The store.</param>
		/// <param name="inputEventData">The data.</param>
		/// <param name="hardware">The hardware description of the platform.</param>
		private static ElementGroupPrototype CreateElementToolPrototype(Store store, EventData inputEventData, HardwareDescriptionModelData hardware)
		{
			ElementGroup inputEventGroup = new ElementGroup(store.DefaultPartition);

			InputEvent inputEvent = (InputEvent)store.ElementFactory.CreateElement(InputEvent.DomainClassId);
			inputEvent.Name = inputEventData.Name;
			inputEvent.Description = inputEventData.Description;
			inputEvent.Guid = inputEventData.Guid;

			// Fill the parmeter collection, if the event is muliplicity
			if (inputEventData.Multiplicity > 1)
			{
				DynamicPropertyCollection parameterCollection = new DynamicPropertyCollection();

				foreach (var parameter in inputEventData.Parameters)
				{
					// The parameter's type is looked up by name among the hardware data types; if
					// no type matches, the parameter is left out.
					var paramType = hardware.DataTypes.FirstOrDefault(x => x.Name == parameter.Type.Value);
					if (paramType == null)
						continue;
					var dotNetType = DataTypeHelper.DslType2DotNet(paramType.DslType);

					object defaultValue = null;
					try
					{
						// If the value cannot be converted, the parameter keeps a null default
						// rather than stopping the prototype from being built.
						defaultValue = TypeDescriptor.GetConverter(dotNetType).ConvertFromString(parameter.Value);
					}
					catch { }

					parameterCollection.AddProperty(parameter.Name, dotNetType, defaultValue);
				}
				inputEvent.Parameter = parameterCollection;
			}

			// Fill the fields collection
			foreach (EventFieldData inputeventfield in inputEventData.Fields)
			{
				Field field = new Field(store.DefaultPartition);
				field.Name = inputeventfield.Name;
				field.Guid = inputeventfield.Guid;
				field.Description = inputeventfield.Description;
				field.Type = inputeventfield.Type;
				inputEvent.Fields.Add(field);
			}

			inputEventGroup.AddGraph(inputEvent, true);
			return inputEventGroup.CreatePrototype();
		}

		/// <summary>
		/// Creates the element tool prototype for an output of an external platform.
		/// </summary>
		/// <param name="store">The store.</param>
		/// <param name="data">The data.</param>
		private static ElementGroupPrototype CreateElementToolPrototype(Store store, OutputData data)
		{
			ElementGroup outputGroup = new ElementGroup(store.DefaultPartition);

			Output output = (Output)store.ElementFactory.CreateElement(Output.DomainClassId);
			output.Name = data.Name;
			output.Description = data.Description;
			output.Guid = data.Guid;

			foreach (OutputFieldData outputfield in data.Fields.Where(x => x.Enabled))
			{
				OptionalbleField field = new OptionalbleField(store.DefaultPartition);
				field.Name = outputfield.Name;
				field.Guid = outputfield.Guid;
				field.Description = outputfield.Description;
				field.Type = outputfield.Type;
				field.Optional = outputfield.Optional;
				output.Fields.Add(field);
			}

			outputGroup.AddGraph(output, true);
			ElementGroupPrototype p = outputGroup.CreatePrototype();
			return p;
		}
		#endregion

		/// <summary>
		/// Creates the element tool prototype for an internal function.
		/// </summary>
		/// <param name="store">The store.</param>
		/// <param name="data">The data.</param>
		private static ElementGroupPrototype CreateElementToolPrototype(Store store, FunctionData data)
		{
			ElementGroup functionGroup = new ElementGroup(store.DefaultPartition);

			// First a Graph, that represents the function itself
			FunctionCall function = (FunctionCall)store.ElementFactory.CreateElement(FunctionCall.DomainClassId);
			function.Name = data.Name;
			function.Description = data.Description;
			function.Guid = data.Guid;
			function.ExternalVisible = data.ExternalVisible;
			function.InternalRecordId = data.InternalRecordId;

			foreach (ValraLix.Flow.Datastructures.Data.ParameterData parameterdata in data.Parameters)
			{
				Field parmeter = new Field(store.DefaultPartition);
				parmeter.Name = parameterdata.Name;
				parmeter.Guid = parameterdata.Guid;
				parmeter.Description = parameterdata.Description;
				parmeter.Type = parameterdata.Type;
				parmeter.StringLength = parameterdata.StringLength;
				function.Fields.Add(parmeter);
			}

			// Second graph for return values
			FunctionReturn functionReturn = (FunctionReturn)store.ElementFactory.CreateElement(FunctionReturn.DomainClassId);
			functionReturn.Name = data.Name;
			functionReturn.Description = data.Description;
			functionReturn.Guid = data.Guid;
			functionReturn.ExternalVisible = data.ExternalVisible;
			// The return element shares the function's name and Guid but takes its own record id.
			functionReturn.InternalRecordId = data.InternalRecordIdForReturn;

			foreach (ReturnValueData returnValue in data.ReturnValues)
			{
				OptionalbleFieldWithDefault field = new OptionalbleFieldWithDefault(store.DefaultPartition);
				field.Name = returnValue.Name;
				field.Guid = returnValue.Guid;
				field.Description = returnValue.Description;
				field.Type = returnValue.Type;
				field.Optional = returnValue.Optional;
				field.DefaultValue = returnValue.DefaultValue;
				field.StringLength = returnValue.StringLength;
				functionReturn.Fields.Add(field);
			}

			function.FunctionReturn = functionReturn;

			functionGroup.AddGraph(function, true);
			// The return graph is added as a second, non-root graph so the prototype holds both
			// the call and its return element together.
			functionGroup.AddGraph(functionReturn, false);

			ElementGroupPrototype p = functionGroup.CreatePrototype();
			return p;
		}

		/// <summary>
		/// Creates the element tool prototype for Variables.
		/// </summary>
		/// <param name="store">The store.</param>
		/// <param name="data">The data.</param>
		private static ElementGroupPrototype CreateElementToolPrototype(Store store, ValraLix.Flow.Datastructures.Data.VariableData data)
		{
			ElementGroup variableGroup = new ElementGroup(store.DefaultPartition);

			Variable variable = (Variable)store.ElementFactory.CreateElement(Variable.DomainClassId);
			variable.Name = data.Name;
			variable.Description = data.Description;
			variable.Guid = data.Guid;
			variable.Type = data.Type != null ? data.Type.Clone() : null;
			variable.ExternalWritable = data.ExternalWritable;
			variable.ExternalVisible = data.ExternalVisible;
			variable.FromHardwareDescription = false;
			variable.Readable = variable.Writable = true; // bidirectional connectors are always readable and writable

			variableGroup.AddGraph(variable, true);
			return variableGroup.CreatePrototype();
		}

		/// <summary>
		/// Creates the element tool prototype for Records.
		/// </summary>
		/// <param name="store">The store.</param>
		/// <param name="data">The data.</param>
		private static ElementGroupPrototype CreateElementToolPrototype(Store store, RecordData data)
		{
			ElementGroup recordGroup = new ElementGroup(store.DefaultPartition);

			Record record = (Record)store.ElementFactory.CreateElement(Record.DomainClassId);
			record.Name = data.Name;
			record.Description = data.Description;
			record.Guid = data.Guid;
			record.RecordId = data.RecordId;

			foreach (RecordFieldData recordfield in data.Fields)
			{
				OptionalbleFieldWithDefault field = new OptionalbleFieldWithDefault(store.DefaultPartition);
				field.Name = recordfield.Name;
				field.Guid = recordfield.Guid;
				field.Description = recordfield.Description;
				field.Type = recordfield.Type;
				field.Optional = recordfield.Optional;
				field.DefaultValue = recordfield.DefaultValue;
				field.StringLength = recordfield.StringLength;
				record.Fields.Add(field);
			}

			recordGroup.AddGraph(record, true);
			return recordGroup.CreatePrototype();
		}

		/// <summary>
		/// Creates the element tool prototype for OutputEvents.
		/// </summary>
		/// <param name="store">The store.</param>
		/// <param name="data">The data.</param>
		private static ElementGroupPrototype CreateElementToolPrototype(Store store, OutputEventData data)
		{
			ElementGroup outputEventGroup = new ElementGroup(store.DefaultPartition);

			OutputEvent outputEvent = (OutputEvent)store.ElementFactory.CreateElement(OutputEvent.DomainClassId);
			outputEvent.Name = data.Name;
			outputEvent.Description = data.Description;
			outputEvent.Guid = data.Guid;
			outputEvent.ExternalVisible = data.ExternalVisible;
			outputEvent.InternalRecordId = data.InternalRecordId;

			foreach (OutputEventFieldData outputEventField in data.Fields)
			{
				OptionalbleFieldWithDefault field = new OptionalbleFieldWithDefault(store.DefaultPartition);
				field.Name = outputEventField.Name;
				field.Guid = outputEventField.Guid;
				field.Description = outputEventField.Description;
				field.Type = outputEventField.Type;
				field.Optional = outputEventField.Optional;
				field.DefaultValue = outputEventField.DefaultValue;
				field.StringLength = outputEventField.StringLength;
				outputEvent.Fields.Add(field);
			}

			outputEventGroup.AddGraph(outputEvent, true);
			return outputEventGroup.CreatePrototype();
		}
		#endregion

		#region support methods

		/// <summary>
		/// Gets the hierarchy item of the DataFlow document itsself.
		/// </summary>
		/// <returns>The <see cref="HierarchyItem"/> of the Data Flow document</returns>
		private HierarchyItem GetHierarchyItem()
		{
			IVsRunningDocumentTable rdt = GetService(typeof(IVsRunningDocumentTable)) as IVsRunningDocumentTable;
			Debug.Assert(rdt != null, "IVsRunningDocumentTable");

			HierarchyItem hierarchyItem = null;

			// The document's hierarchy item is found by matching this view's DocData in the
			// running document table; the result is null if no entry matches.
			foreach (var rdtinfo in rdt.GetDocDataForOpenDocuments())
			{
				if (rdtinfo.DocData == DocData)
				{
					hierarchyItem = rdtinfo.Item;
					break;
				}
			}

			return hierarchyItem;
		}

		/// <summary>
		/// Returns all <see cref="VersionedModelingToolboxItem"/>s of a given tab as a dictionary
		/// with the display name of the <see cref="ModelingToolboxItem"/>s. Filters Items that
		/// are not from the current Project/DataFlow.
		/// </summary>
		/// <param name="toolboxTabName">Name of the toolbox tab.</param>
		private Dictionary<string, ModelingToolboxItem> GetVersionedModelingToolboxItems(string toolboxTabName)
		{
			Dictionary<string, ModelingToolboxItem> oldItems = new Dictionary<string, ModelingToolboxItem>();
			// Only versioned tools carrying this diagram's key and placeholders are collected;
			// when display names repeat, only the first one is kept.
			foreach (System.Drawing.Design.ToolboxItem item in toolboxService.GetToolboxItems(toolboxTabName))
				if ((((item is VersionedModelingToolboxItem && ((item as VersionedModelingToolboxItem).Project == ToolboxItemKey) || item.DisplayName == PLACEHOLDER_NAME))
					&& !oldItems.ContainsKey(item.DisplayName)))
					oldItems.Add(item.DisplayName, (ModelingToolboxItem)item);
			return oldItems;
		}
		#endregion

		/// <summary>
		/// Gets the ToolboxItem's filter attributes for this instance.
		/// </summary>
		protected override ICollection TargetToolboxItemFilterAttributes
		{
			get
			{
				ICollection baseFilters = base.TargetToolboxItemFilterAttributes;
				List<ToolboxItemFilterAttribute> filters = new List<ToolboxItemFilterAttribute>(baseFilters.Cast<ToolboxItemFilterAttribute>());

				// The key is added only when it is not empty, so other views' tools stay hidden
				// from this diagram.
				if (ToolboxItemKey != "")
					filters.Add(new ToolboxItemFilterAttribute(ToolboxItemKey, ToolboxItemFilterType.Require));

				return filters;
			}
		}

		#region errorList

		/// <summary>
		/// Initialises the error list.
		/// </summary>
		private void InitErrorList()
		{
			errorList = new ErrorListProvider(this);
			errorList.ProviderName = "Dataflow";
			// This fixed Guid identifies the provider, so its tasks stay grouped together in the
			// error list.
			errorList.ProviderGuid = new Guid("61B55AE2-4853-4a48-823E-A1B4CF84F0BA");
		}

		/// <summary>
		/// Clears the error list provider.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">Event Arguments.</param>
		private void ClearErrorList(object sender, EventArgs e)
		{
			List<TaskListItem> toremove = new List<TaskListItem>();
			// Only tasks for this document are removed, so entries that other open files put in
			// the shared error list stay.
			foreach (TaskListItem item in this.errorList.Tasks)
				if (item.Document.Equals(DocData.FileName, StringComparison.InvariantCultureIgnoreCase))
					toremove.Add(item);

			foreach (TaskListItem item in toremove)
				this.errorList.Tasks.Remove(item);
		}
		#endregion

		/// <summary>
		/// Finds changes in the datastructures that were made after the last 
		/// update of the dataflow.
		/// </summary>
		private void FindDatastructureChanges(HierarchyItem hierarchyItem)
		{
			DataFlowModel dataFlow = (DataFlowModel)DocData.RootElement;

			IDatastructureDataService datastructureEditorService = GetService(typeof(SDatastructureDataService)) as IDatastructureDataService;
			Debug.Assert(datastructureEditorService != null, "IDatastructureDataService");

			DatastructureModelData datastructureData = datastructureEditorService.GetAllDatastructures(hierarchyItem.VsHierarchy);

			DatastructuresUpdater updater = new DatastructuresUpdater();
			updater.Message += new Action<UpdaterMessagePriority, string>(updater_Message);
			updater.Update(dataFlow, datastructureData);
		}

		/// <summary>
		/// Processes messages from the updater.
		/// </summary>
		/// <param name="priority">The priority of the message.</param>
		/// <param name="text">Text of the message.</param>
		private void updater_Message(UpdaterMessagePriority priority, string text)
		{
			// Every updater message is listed as a Message-category task whatever its priority,
			// tied to this document's file.
			ErrorTask errorTask = new ErrorTask();
			errorTask.ErrorCategory = TaskErrorCategory.Message;
			errorTask.Text = text;
			errorTask.Document = DocData.FileName;
			errorList.Tasks.Add(errorTask);
		}

		/// <summary>
		/// Finds changes in the hardware descriptions that were made after the last 
		/// update of the dataflow.
		/// </summary>
		private void FindHardwareChanges(HierarchyItem hierarchyItem)
		{
			DataFlowModel dataFlow = (DataFlowModel)DocData.RootElement;

			IHardwareDescriptionDataService hardwareDescriptionDataService = GetService(typeof(SHardwareDescriptionDataService)) as IHardwareDescriptionDataService;
			Debug.Assert(hardwareDescriptionDataService != null, "IHardwareDescriptionDataService");

			HardwareDescriptionModelData hardwareData;
			try
			{
				// If the hardware description cannot be loaded, updating is skipped without any
				// message; the toolbox path shows the error instead.
				hardwareData = hardwareDescriptionDataService.GetHardwareDescription(hierarchyItem.VsHierarchy);
			}
			catch
			{
				return;
			}

			HardwareUpdater updater = new HardwareUpdater();
			updater.Message += new Action<UpdaterMessagePriority, string>(updater_Message);
			updater.Update(dataFlow, hardwareData);

			// Data types are registered after the update, inside the caller's transaction, so they
			// are committed along with the model changes.
			RegisterDataTypesFromHardwareDescription(dataFlow, hardwareData);
		}

		/// <summary>
		/// Registers datatypes used by the hardware descriptions at the current file.
		/// </summary>
		/// <param name="dataflow">The dataflow.</param>
		/// <param name="hardware">The hardware.</param>
		private void RegisterDataTypesFromHardwareDescription(DataFlowModel dataflow, HardwareDescriptionModelData hardware)
		{
			// Register all datatypes in the store
			foreach (DataTypeData dtData in hardware.DataTypes)
				DataTypeConverter.AddDataType(DocData.Store, dtData.Name, dtData.CType, dtData.DslType);

			// Register all hardware datatypes for ActivityHDL templates
			dataflow.DataTypes = hardware.DataTypes.Select(x => x.Name).ToArray();
		}

		/// <summary>
		/// Loads the view.
		/// </summary>
		/// <returns>
		/// True is successful.
		/// </returns>
		protected override bool LoadView()
		{
			try
			{
				InitErrorList();
				bool loadResult = base.LoadView();

				if (loadResult)
				{
					HierarchyItem hierarchyItem = GetHierarchyItem();

					// Both updates share one transaction, which is committed only when it holds
					// changes, so opening an unchanged file leaves it unmodified.
					using (var tx = DocData.Store.TransactionManager.BeginTransaction("Update base changes"))
					{
						FindHardwareChanges(hierarchyItem);
						FindDatastructureChanges(hierarchyItem);

						if (tx.HasPendingChanges)
							tx.Commit();
						else
							tx.Rollback();

						// Any task in the error list means the updaters reported changes; the
						// handlers clear those tasks again when the file is saved or closed.
						if (errorList.Tasks.Count > 0)
						{
							DocData.DocumentSaved += new EventHandler(ClearErrorList);
							DocData.DocumentClosing += new EventHandler(ClearErrorList);

							errorList.Show();
							this.Frame.ShowNoActivate();

							// DocData may have been released while the frame was being shown, in
							// which case the load is given up.
							if (this.DocData == null)
								return false;

							string Name = System.IO.Path.GetFileName(this.DocData.FileName);

							DialogResult result = MessageBox.Show("Changes detected in the Hardware Description or Datastructures used by " + Name +
							".\nThis file was changed to reflect these changes.\r\nSee Error List for Details." +
							"\r\n\r\nDo you realy want to open the file?" +
							"\r\n\r\n(If you open it, you are still able to close it without saving!)", "Changes in " + Name,
							MessageBoxButtons.YesNo, MessageBoxIcon.Question);

							// Answering No fails the load even though the changes are already
							// committed in memory; they were never saved to disk.
							if (result == DialogResult.Yes)
								return true;
							else
								return false;
						}
					}
				}
				else
					return false;
			}
			catch (Exception e)
			{
				Debug.Fail(e.Message, e.ToString());
				throw;
			}
			return true;
		}

		/// <summary>
		/// Adds a dummy <see cref="ModelingToolboxItem"/> if one is not already existing.
		/// </summary>
		/// <param name="toolboxTabName">Name of the toolbox tab.</param>
		/// <param name="oldItems">The old items.</param>
		private void AddDummyToolboxItem(string toolboxTabName, Dictionary<string, ModelingToolboxItem> oldItems)
		{
			// An existing placeholder is reused and taken out of oldItems so it is not removed;
			// otherwise a new one is added whose "DUMMY" filter keeps it hidden in diagrams.
			if (oldItems.ContainsKey(PLACEHOLDER_NAME))
				oldItems.Remove(PLACEHOLDER_NAME);
			else
			{
				ModelingToolboxItem placeholder = new ModelingToolboxItem(
					PLACEHOLDER_NAME, 10000, PLACEHOLDER_NAME, Resources.InputSmall,
					toolboxTabName, toolboxTabName, "f1help", "", null,
					new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute("DUMMY", ToolboxItemFilterType.Require) });
				toolboxService.AddToolboxItem(placeholder, toolboxTabName);
			}
		}

		/// <summary>
		/// Removes all tabs from the VisualStudio toolbar that contains only the dummy tool.
		/// </summary>
		private void RemoveEmptyDummyTabs()
		{
			List<String> removedTabs = new List<string>();
			foreach (String tab in vsToolbox2.GetTabs())
			{
				IEnumToolboxItems enumToolboxItems;
				vsToolbox2.EnumItems(tab, out enumToolboxItems);

				Microsoft.VisualStudio.OLE.Interop.IDataObject[] obj = new Microsoft.VisualStudio.OLE.Interop.IDataObject[1];
				uint fetched;
				// Reading at most two items is enough to tell whether a tab holds exactly one
				// tool.
				enumToolboxItems.Next(1, obj, out fetched);

				if (fetched == 0)
				{
					// No objects found in this tab. Nothing to do.
					continue;
				}

				Microsoft.VisualStudio.OLE.Interop.IDataObject[] next = new Microsoft.VisualStudio.OLE.Interop.IDataObject[1];
				enumToolboxItems.Next(1, next, out fetched);

				if (fetched != 0)
				{
					// More than one item found. Therefore it contains anything else, but the dummy. Nothing to do.
					continue;
				}

				if (!toolboxService.IsToolboxItem(obj[0]))
				{
					continue;
				}

				// A tab is removed only when its single tool is the placeholder; tabs with real
				// tools, or with nothing, are left alone.
				System.Drawing.Design.ToolboxItem toDummy = toolboxService.DeserializeToolboxItem(obj[0]);
				if (toDummy.DisplayName == PLACEHOLDER_NAME)
					removedTabs.Add(tab);
			}

			// Tabs are removed after the loop so the tab list is not changed while it is being
			// walked.
			foreach (String tab in removedTabs)
				vsToolbox2.RemoveTab(tab);
		}
	}
}
