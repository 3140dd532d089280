/*
 * Builds a hardware description model from a parsed code description inside store transactions.
 * CreateModelElements creates one driver or hardware platform, depending on whether a firmware
 * name is present, and fills its properties. It then groups the parsed functions by Item name and
 * turns each group into an event, input, output or variable, chosen by the kind of its first
 * function. Data types are registered last, and cached settings are restored in a second
 * transaction. store and defaultPlatform are set only during CreateModelElements, so the private
 * Create methods work only inside that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValraLix.Flow.Firmwareparser;
using Microsoft.VisualStudio.Modeling;
using ValraLix.Flow.DataTypes;
namespace ValraLix.Flow.HardwareDescription
{
	public class ModelCreator
	{
		#region   instance variables

		/// <summary>
		/// Taken from the model at the start of CreateModelElements and set back to null at its
		/// end; every Create method builds its elements in it.
		/// </summary>
		private Store                 store;
		/// <summary>
		/// Recreated at the start of each run and filled with the type names of created variables,
		/// fields and parameters.
		/// </summary>
		private HashSet<string>       dataTypes;
		/// <summary>
		/// Validation messages gathered from ValidateFunctionGroup; this class only adds to the
		/// list and does not clear it between runs.
		/// </summary>
		readonly IList<string>        messages =new List<string>();
		/// <summary>
		/// Seeded from the model in the constructor; GetGuid is keyed by the element and its name
		/// path, for example port name then field name.
		/// </summary>
		private GuidCreator           guidCreator;
		private DataTypeCreator       dataTypeCreator;
		/// <summary>
		/// Filled from the model at construction and written back to the model in the second
		/// transaction of CreateModelElements.
		/// </summary>
		private ModelSettingsCache    settingsCache;

		#endregion

		#region properties

		public CodeDescription       code  {get;private set;}
		public HardwareDescriptionModel       model {get;private set;}
		public String[]              filenames { get; private set; }
		/// <summary>
		/// Every variable, input, output and event created in a run is added to this single
		/// platform.
		/// </summary>
		private Platform             defaultPlatform { get;set; }

		public IList<string> Messages{get{return this.messages;}}

		#endregion

		#region constructors

		public ModelCreator(CodeDescription code,string[] name,HardwareDescriptionModel model)
		{
			this.filenames = name;
			this.code = code;
			this.model = model;
			this.guidCreator = new GuidCreator();
			// Each helper is initialised from the model as it stands when the creator is
			// constructed.
			this.guidCreator.InitGuidsFromModel(model);
			this.dataTypeCreator = new DataTypeCreator();
			this.dataTypeCreator.InitDataTypesFromModel(model);
			this.settingsCache = new ModelSettingsCache();
			this.settingsCache.InitFromModel(model);
		}

		#endregion

		#region createing code

		public void CreateModelElements()
		{
			this.dataTypes =new HashSet<string>();
			this.store     = model.Store;

			// All element creation shares one transaction, so if an exception escapes before
			// Commit, disposing the transaction rolls back the whole run.
			using (Transaction tx = store.TransactionManager.BeginTransaction("Create HardwareDescription from parsed code"))
			{
				//create shapes 
				if(IsDriver())
				{ 
					defaultPlatform = new DriverPlatform(model.Partition);
					model.Platforms.Add(defaultPlatform);
				}
				else
				{
					defaultPlatform = new HardwarePlatform(model.Partition);
					model.Platforms.Add(defaultPlatform);
				}

				// This must follow platform creation because it writes to defaultPlatform, and it
				// must set the name before the platform Guid is computed.
				FillModelProperties();

				//search functiongroups e.g. ReadReg regXY | bool SetRegXY(value) | int GetRegXY(value) and put them together
				Dictionary<string,List<function>> functions = SortFunctions(code.function);

				foreach (List<function> item in functions.Values)
				{
					// The kind of the first function decides which element the group becomes.
					// Groups that mix kinds are rejected by ValidateFunctionGroup in the matching
					// Create method, and groups whose first function is of any other kind are
					// skipped without a message.
					switch (item[0].ItemElementName)
					{
						case ItemChoiceType.eventCallback: 
						case ItemChoiceType.@event: 
							CreateEvent(item);
							break;
						case ItemChoiceType.input:
						case ItemChoiceType.inputInit: 
							CreateInput(item);
							break;
						case ItemChoiceType.outputInit:  
						case ItemChoiceType.output:
							CreateOutput(item);
							break;
						case ItemChoiceType.getVariable: 
						case ItemChoiceType.setVariable: 
							CreateVariable(item);
							break;
						default:
							break;
					}
				}
				// Runs after every element exists, because it scans the partition for their type
				// names.
				CreateDataTypes();
				tx.Commit();
			}

			//rearrange shapes
			using (Transaction tx = store.TransactionManager.BeginTransaction("Rearrange the created Shapes."))
			{
				settingsCache.RestoreSettings(model);
				tx.Commit();
			}
			
			// After this, store and defaultPlatform are null until the next call to
			// CreateModelElements.
			this.store = null;
			this.defaultPlatform = null;
		}

		//create Datatypes from variable, parameter, fields
		private void CreateDataTypes()
		{
			// Type names are gathered from Variable, EnableableFieldBase and FieldBase elements.
			// Distinct removes duplicates across the three lists, and null or empty names are
			// skipped; for example, two int fields plus an int variable yield one DataType.
			IEnumerable<String> variables    = model.Partition.ElementDirectory.FindElements(Variable.DomainClassId).Select(x=>(x as Variable).Type.Value);
			IEnumerable<String> parameters   = model.Partition.ElementDirectory.FindElements(EnableableFieldBase.DomainClassId).Select(x => (x as EnableableFieldBase).Type.Value);
			IEnumerable<String> fields       = model.Partition.ElementDirectory.FindElements(FieldBase.DomainClassId).Select(x => (x as FieldBase).Type.Value);
			IEnumerable<String> uniqueelems  = variables.Concat(parameters.Concat(fields)).Distinct();

			foreach(string s in uniqueelems.Where(s=>(!String.IsNullOrEmpty(s))))
			{
				string name;
				// The creator hands back the display name through the out parameter; it is
				// assigned once the DataType has been added to the model.
				DataType dt = dataTypeCreator.CreateDataType(s, store,out name);
				model.DataTypes.Add(dt); 
				dt.Name = name;
			}
		}

		/// <summary>
		/// Builds one Variable from a getVariable/setVariable group. The type comes from the first
		/// parameter of the first function, so that function must have at least one param.
		/// </summary>
		private void CreateVariable(List<function> functions)
		{
			// If any function in the group has another kind, a message is recorded and nothing is
			// created.
			if (!ValidateFunctionGroup(functions, ItemChoiceType.setVariable, ItemChoiceType.getVariable)) 
				return;
			
			Variable newVariable = new Variable(store);

			newVariable.Name = functions[0].Item;
			newVariable.Type = new DataTypeString(CodeDescription.GetValueTypeFromPointer(functions[0].param[0].type));
			newVariable.Guid = guidCreator.GetGuid(newVariable,newVariable.Name);

			foreach (function func in functions)
			{
				// Each non-empty description overwrites the previous one, so the last one in the
				// group wins.
				if (!string.IsNullOrEmpty(func.description)) 
					newVariable.Description = func.description;

				// The getter call text gets "(*)" appended and the setter gets "()"; for example,
				// a getVariable function named GetRegXY becomes "GetRegXY(*)".
				if (func.ItemElementName == ItemChoiceType.getVariable)
					newVariable.CallGetter       = func.name+"(*)";

				if (func.ItemElementName == ItemChoiceType.setVariable)
					newVariable.CallSetter       = func.name+"()";
			}

			dataTypes.Add(newVariable.Type.Value);
			defaultPlatform.Variables.Add(newVariable);

		}

		/// <summary>
		/// An output function with a field name adds a single field typed from its first param. Without
		/// a field name, each field-kind param becomes a field. outputInit functions add parameters.
		/// </summary>
		private void CreateOutput(List<function> functions)
		{
			if (!ValidateFunctionGroup(functions, ItemChoiceType.output, ItemChoiceType.outputInit)) 
				return;
			
			Output newOutput = new Output(store);
			// Collects every function of the group; after the loop it writes call data onto the
			// output.
			CallParameterCollection parameters = new CallParameterCollection();

			newOutput.Name = functions[0].Item;
			newOutput.Guid = guidCreator.GetGuid(newOutput, newOutput.Name);

			foreach (function func in functions)
			{
				parameters.AddFunction(func);
				// The description of a function with a field name belongs to that field, not to
				// the output.
				if (!string.IsNullOrEmpty(func.description) && (func.field==null)) 
					newOutput.Description = func.description;

				if (func.ItemElementName==ItemChoiceType.output)
				{
					//for SerializableValue Fields
					if(func.field!=null)
					{
						OutputField field = new OutputField(store)
						{
							Name        = func.field ,
							Description = func.description ?? "",
							Type        = new DataTypeString(CodeDescription.GetValueTypeFromPointer(func.param[0].type))
						};
						// The field Guid is keyed on the output name plus the field name.
						field.Guid = guidCreator.GetGuid(field, newOutput.Name, field.Name);
						newOutput.Fields.Add(field);
					}
					else
					{
						CreateField(newOutput,func);
					}
				}

				//parameters from functions
				if (func.ItemElementName==ItemChoiceType.outputInit)
					CreateParameter(newOutput, func);
			}

			// Runs after the loop, so all fields and parameters already exist. The loop below then
			// reads each field's CallParameter.
			parameters.PopulateCallData(newOutput);

			foreach (OutputField field in newOutput.Fields)
			{
				// A field becomes optional when its call parameter has a function of its own.
				field.Optional = field.CallParameter.HasFunction;
			}

			defaultPlatform.Outputs.Add(newOutput);
		}

		/// <summary>
		/// Same as CreateOutput with input/inputInit, minus the optional flag on fields.
		/// </summary>
		private void CreateInput(List<function> functions)
		{
			if (!ValidateFunctionGroup(functions, ItemChoiceType.inputInit, ItemChoiceType.input))
				return;

			Input newInput = new Input(store);
			CallParameterCollection parameters = new CallParameterCollection();

			newInput.Name = functions[0].Item;
			newInput.Guid = guidCreator.GetGuid(newInput, newInput.Name);

			foreach (function func in functions)
			{
				parameters.AddFunction(func);
				if (!string.IsNullOrEmpty(func.description) && (func.field==null)) 
					newInput.Description = func.description;

				if (func.ItemElementName == ItemChoiceType.input)
				{
					//for read serializable value Fields
					if (func.field != null)
					{
						InputField field = new InputField(store)
						{
							Name        = func.field,
							Description = func.description ?? "",
							Type        = new DataTypeString(CodeDescription.GetValueTypeFromPointer(func.param[0].type))
						};
						field.Guid = guidCreator.GetGuid(field, newInput.Name, field.Name);
						newInput.Fields.Add(field);
					}
					else
					{
						CreateField(newInput, func);
					}
				}
				
				//parameters from functions
				if (func.ItemElementName == ItemChoiceType.inputInit)
					CreateParameter(newInput, func);
			}

			parameters.PopulateCallData(newInput);

			defaultPlatform.Inputs.Add(newInput);
		}

		private void CreateEvent(List<function> functions)
		{
			if (!ValidateFunctionGroup(functions, ItemChoiceType.@event, ItemChoiceType.eventCallback))
				return;

			Event newEvent = new Event(store);
			CallParameterCollection parameters = new CallParameterCollection();

			newEvent.Name = functions[0].Item;
			newEvent.Guid = guidCreator.GetGuid(newEvent, newEvent.Name);
			// Defaults to 1. Any function in the group with multiplicitySpecified overrides it,
			// and the last such function wins.
			newEvent.Multiplicity = 1;

			foreach (function func in functions)
			{
				parameters.AddFunction(func);
				// Unlike inputs and outputs, every non-empty description counts here, and the last
				// one wins.
				if (!string.IsNullOrEmpty(func.description)) 
					newEvent.Description = func.description;

				if (func.multiplicitySpecified) 
					newEvent.Multiplicity = (int)func.multiplicity;

				// The event function supplies parameters and the eventCallback function supplies
				// fields.
				if (func.ItemElementName == ItemChoiceType.@event)
					CreateParameter(newEvent, func);

				if (func.ItemElementName == ItemChoiceType.eventCallback)
					CreateField(newEvent, func);
			}

			parameters.PopulateCallData(newEvent);

			defaultPlatform.Events.Add(newEvent);
		}

		//creating Input / Output or Event Fields
		private void CreateField(Port port, function function)
		{
			// A function without params adds no fields.
			if (function.param == null)
				return;

			foreach (param param in function.param)
			{
				// Params of any other kind are ignored here.
				if (param.ItemElementName == ItemChoiceType1.field)
				{
					// A port that is not an Output, Input or Event gets no fields.
					if (port is Output)
					{//field of an output-port  
						OutputField field = new OutputField(store)
						{
							Name        = param.Item ?? "",
							Description = param.description ?? "",
							Type        = new DataTypeString(CodeDescription.GetValueTypeFromPointer(param.type))
						};
						field.Guid = guidCreator.GetGuid(field, port.Name, field.Name);
						((Output)port).Fields.Add(field);
						dataTypes.Add(field.Type.Value);

					}
					else if (port is Input)
					{//field of an input-port
						InputField field = new InputField(store)
						{
							Name        = param.Item ?? "",
							Description = param.description ?? "",
							Type        = new DataTypeString(CodeDescription.GetValueTypeFromPointer(param.type))
						};
						field.Guid = guidCreator.GetGuid(field, port.Name, field.Name);
						((Input)port).Fields.Add(field);
						dataTypes.Add(field.Type.Value);

					}
					else if (port is Event)
					{
						//field of an event-port
						EventField field = new EventField(store)
						{
							Name        = param.Item ?? "",
							Description = param.description ?? "",
							Type        = new DataTypeString(CodeDescription.GetValueTypeFromPointer(param.type))
						};
						field.Guid = guidCreator.GetGuid(field, port.Name, field.Name);
						((Event)port).Fields.Add(field);
						dataTypes.Add(field.Type.Value);

					}
				}
			}
		}

		//creating Input / Output  Parameters
		private void CreateParameter(Port port, function function)
		{
			if(function.param==null)
				return;

			int countOfElement =-1;

			foreach (param param in function.param)
			{
				countOfElement++;
				if (param.ItemElementName == ItemChoiceType1.parameter)
				{
					// A missing name, default or description becomes an empty string; Value takes
					// the param's default.
					Parameter parameter = new Parameter(store)
					{
						Name        = param.Item        ?? "",
						Value       = param.@default    ?? "",
						Description = param.description ?? "",
						Type        = new DataTypeString(CodeDescription.GetValueTypeFromPointer(param.type))
					};
					parameter.Guid = guidCreator.GetGuid(parameter, port.Name, parameter.Name);
					port.Parameters.Add(parameter);
					dataTypes.Add(parameter.Type.Value);
				}
			}
		}

		//validates that functions group is meaningful
		private bool ValidateFunctionGroup(List<function> functions, params ItemChoiceType[] allowedFunctionTypes)
		{
			bool yetAllowed;
			// Stops at the first function whose kind is not in the allowed list, records one
			// message naming its Item and returns false; an empty group passes.
			foreach (function function in functions)
			{
				yetAllowed = false;
				foreach (ItemChoiceType type in allowedFunctionTypes)
					if (function.ItemElementName == type)
						yetAllowed = true;
			
				if(!yetAllowed)
				{
					messages.Add(String.Format("Declaration of Element '{0}' is not valid (wrong types).", function.Item));
					return false;
				}
			}
			return true;
		}

		//key is name, value is all functions of the type x and name y
		private Dictionary<string,List<function>> SortFunctions(function[] functions)
		{
			Dictionary<string,List<function>> result = new Dictionary<string,List<function>>();
			// A null function array yields an empty dictionary, so the run creates only the
			// platform and data types.
			if (functions==null)
				return new Dictionary<string, List<function>>();

			foreach (function item in functions)
			{
				// Grouping is by Item alone; for example, SetRegXY and GetRegXY functions that
				// both have Item regXY land in one list.
				if (!result.ContainsKey(item.Item))
					result.Add(item.Item, new List<function>());

				result[item.Item].Add(item);
			}
			return result;
		}
		
		#endregion

		#region helper methods

		public void ClearModel()
		{
			// Empties the model's data types and platforms in a transaction of its own, separate
			// from CreateModelElements.
			using (Transaction t = model.Store.TransactionManager.BeginTransaction("ModelCreator.ClearModel() clears the Model."))
			{
				model.DataTypes.Clear();
				model.Platforms.Clear();
				t.Commit();
			}
		}

		private void FillModelProperties()
		{

			if(IsDriver())
				defaultPlatform.Name = code.drivername ?? "";
			else
				defaultPlatform.Name = code.firmwarename ?? "";

			defaultPlatform.Version= code.version ?? "";
			defaultPlatform.ProductName = code.productname ?? "";
			defaultPlatform.VendorName = code.vendorname ?? "";
			defaultPlatform.ProductUrl = code.producturl ?? "";
			defaultPlatform.VendorUrl = code.vendorurl ?? "";
			defaultPlatform.Description = code.description ?? "";
			// Only the first file with a .h extension, in any case, sets HeaderFile; if there is
			// none, HeaderFile is left unchanged.
			foreach (string filename in filenames)
			{
				if (System.IO.Path.GetExtension(filename).Equals(".h", StringComparison.InvariantCultureIgnoreCase))
				{
					defaultPlatform.HeaderFile = System.IO.Path.GetFileName(filename); break;
				}
			}
			// Computed last, after Name is set, because the Guid is keyed on the platform name.
			defaultPlatform.Guid = guidCreator.GetGuid(defaultPlatform, defaultPlatform.Name);
		}

		public bool IsDriver()
		{
			// A null or empty firmware name means a driver, whatever drivername holds.
			return String.IsNullOrEmpty(code.firmwarename);
		}


		#endregion


		/// <summary>
		/// Only sets some enums to "usages" of enums. So they were visible in the list of "Use in other files" in Project-> Properties -> Generator
		/// </summary>
		private void ForTheCompiler()
		{
			ItemChoiceType   forTheCompilerItemChoiceType = default(ItemChoiceType);
			ItemChoiceType1  forTheCompilerItemChoiceType1 = default(ItemChoiceType1);
		}
	}
}
