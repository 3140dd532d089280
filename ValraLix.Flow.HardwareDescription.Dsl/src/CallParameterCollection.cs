/*
 * Collects call details from parsed firmware function descriptions and writes them as call strings
 * onto hardware description ports. AddFunction runs first, once per function, filling a main call,
 * an init call and per-name field and parameter entries with function names, 1-based argument
 * positions and pointer or reference markers. PopulateCallData then copies each entry's ToString
 * result onto the port and onto its parameters and fields of matching name, so it must run after
 * all functions are added.
 */
namespace ValraLix.Flow.HardwareDescription {
    using System;
	using System.Collections.Generic;
	using ValraLix.Flow.Firmwareparser;
	
    
    internal class CallParameterCollection {
		/// <summary>
		/// Keyed by name and filled lazily through GetField and GetParameter, so one entry can
		/// gather a function name and argument positions from several different functions.
		/// </summary>
		readonly Dictionary<string, CallParameter> fields = new Dictionary<string, CallParameter>();
		readonly Dictionary<string, CallParameter> parameter = new Dictionary<string, CallParameter>();
		readonly CallParameter call = new CallParameter();
		readonly CallParameter initCall = new CallParameter();

		public void AddFunction(function f) {
			if (f.field == null) {
				if (f.param != null)
					AddFunctionParameter(f.param);
				// An event or init function is taken as the init call, not the main call. If several
				// functions match, the last one added wins.
				if (f.ItemElementName == ItemChoiceType.@event ||
					f.ItemElementName == ItemChoiceType.inputInit ||
					f.ItemElementName == ItemChoiceType.outputInit)
					initCall.Function = f.name;
				if (f.ItemElementName == ItemChoiceType.input ||
					f.ItemElementName == ItemChoiceType.output) {
					call.Function = f.name;
				}
			} else {
				CallParameter c = GetField(f.field);
				c.Function = f.name;
				// Only a single-argument field function sets the marker; a type ending in neither
				// symbol leaves any earlier marker unchanged.
				if (f.param != null && f.param.Length == 1) {
					if (f.param[0].type.EndsWith("*"))
						c.ParameterReferenceType = "*";
					if (f.param[0].type.EndsWith("&"))
						c.ParameterReferenceType = "&";
				}
			}
		}

		private void AddFunctionParameter(params param[] args) {
			int i = 0;
			foreach (var arg in args) {
				string referenceType = "";
				if (arg.type.EndsWith("*"))
					referenceType = "*";
				else if (arg.type.EndsWith("&"))
					referenceType = "&";
				// Counting before the switch makes positions 1-based, and arguments of any other
				// kind still use up a position: for arguments (enabled, x, field), the field gets
				// position 3.
				i++;
				switch (arg.ItemElementName) {
						case ItemChoiceType1.enabled:
							initCall.EnabledParameterPos = i;
							initCall.EnabledParameterReferenceType = referenceType;
							break;
						case ItemChoiceType1.field:
							var fieldParam = GetField(arg.Item);
							fieldParam.ParameterPos = i;
							fieldParam.ParameterReferenceType = referenceType;
							break;
						case ItemChoiceType1.fieldenabled:
							var fieldEnabled = GetField(arg.Item);
							fieldEnabled.EnabledParameterPos = i;
							fieldEnabled.EnabledParameterReferenceType = referenceType;
							break;
						case ItemChoiceType1.parameter:
							var p = GetParameter(arg.Item);
							p.ParameterPos = i;
							p.ParameterReferenceType = referenceType;
							break;
				}
			}
		}
		private CallParameter GetParameter(string name) {
			if (!parameter.ContainsKey(name))
				parameter.Add(name, new CallParameter());
			return parameter[name];
		}
		private CallParameter GetField(string name) {
			if (!fields.ContainsKey(name))
				fields.Add(name, new CallParameter());
			return fields[name];
		}
		public void PopulateCallData(Input input) {
			PopulateCallData((Port) input);
			foreach (var field in input.Fields) {
				// Fields with no recorded entry keep whatever Call they already had.
				if (fields.ContainsKey(field.Name))
					field.Call = fields[field.Name].ToString();
			}
			// Set even when no input or output function was added, in which case it comes from an
			// empty CallParameter.
			input.Call = call.ToString();
		}
		public void PopulateCallData(Output output) {
			PopulateCallData((Port) output);
			foreach (var field in output.Fields) {
				if (fields.ContainsKey(field.Name))
					field.Call = fields[field.Name].ToString();
			}
			output.Call = call.ToString();
		}
		/// <summary>
		/// Events receive init, parameter and field calls but no main Call.
		/// </summary>
		public void PopulateCallData(Event e) {
			PopulateCallData((Port) e);
			foreach (var field in e.Fields) {
				if (fields.ContainsKey(field.Name))
					field.Call = fields[field.Name].ToString();
			}
		}
		private void PopulateCallData(Port port) {
			foreach (var param in port.Parameters) {
				if (parameter.ContainsKey(param.Name))
					param.Call = parameter[param.Name].ToString();
			}
			port.InitCall = initCall.ToString();
		}
    }
}
