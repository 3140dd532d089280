/*
 * Generates the C code that links a user-written code block into the data flow: a function
 * signature for the block, a body preamble for record parameters, and the call statement emitted
 * into the flow's behavior. The function name comes from the global name provider, while local
 * variable names come from the per-flow provider. Because a provider caches one name per block,
 * whichever of the call or GenerateFunctionName asks first fixes the function name, and a prefix
 * given later is ignored. Parameters follow one order, inputs then outputs, in both the signature
 * and the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.HardwareDescription.Data;

namespace ValraLix.Flow.CodeGen {
	public class CodeBlockGenerator : DataFlowBlockGenerationBase {
		
		private CodeBlock flowElement;
		private UniqueNameProvider globalNameProiver;

		public CodeBlockGenerator (CodeBlock flowElement, UniqueNameProvider nameProvider, UniqueNameProvider globalNameProiver, HardwareDescriptionModel hardware, GeneratorTarget target) : base(flowElement, nameProvider,hardware, target) {
			this.flowElement = flowElement;
			this.globalNameProiver = globalNameProiver;
		}

		/// <summary>
		/// Builds the argument list numbered from 1. Each connected input is passed by value under
		/// the source name of its incoming link. Each output gets a freshly declared local passed
		/// by reference, except strings, which are passed as is to match the pointer parameter in
		/// the signature.
		/// </summary>
		public override void generateBehavior() {
			CallArguments ca = new CallArguments();
			int i = 1;
			String varName;

			foreach (var item in flowElement.Inputs) {
				var link = IncomingLink(item.Guid);
				// Unconnected inputs are passed a local variable so the following arguments keep
				// their positions in the signature's parameter list.
				if(link == null) {
					varName = nameProvider.GetName(item);
					VariableDeclaration(item.Type, item.Store, varName);
					ca.Add(i++, varName, AddCallArgumentType.ByValue);
					continue;
				}
				ca.Add(i++, nameProvider.GetSourceName(link), AddCallArgumentType.ByValue);
			}
			
			foreach (var item in flowElement.Outputs) {
				varName = nameProvider.GetName(item);
				VariableDeclaration(item.Type, item.Store, varName);
				
				if(item.Type.AsDslType(item.Store) != DslDataType.String) {
					ca.Add(i++, varName, AddCallArgumentType.ByReference);
				} else {
					ca.Add(i++, varName, AddCallArgumentType.ByValue); // strings are allready char*
				}
				
			}
			
			FunctionCall(globalNameProiver.GetName(flowElement), ca);
		}
		
		public string GenerateFunctionSignature(String prefix) {
			return GenerateFunctionSignature(prefix, flowElement, globalNameProiver);
		}

		public string GenerateFunctionName(String prefix) {
			return GenerateFunctionName(prefix, flowElement, globalNameProiver);
		}

		/// <summary>
		/// Input strings get a pointer suffix and every output is a pointer, giving e.g. "void
		/// cb_MyBlock(&lt;ctype&gt;* s, &lt;ctype&gt; n, &lt;ctype&gt;* result)". With a null
		/// provider a throwaway one is used, so the name is not deduplicated against any other
		/// names.
		/// </summary>
		public static string GenerateFunctionSignature(string prefix, CodeBlock flowElement, UniqueNameProvider globalNameProiver) {
			if (globalNameProiver == null)
				globalNameProiver = new UniqueNameProvider();
			
			var sb = new StringBuilder();
			sb.Append("void ");
			sb.Append(GenerateFunctionName(prefix, flowElement, globalNameProiver));
			sb.Append("(");

			var paramList = new List<String>();
			
			foreach (var item in flowElement.Inputs) {
				string suffix = "";
				var itemDslType = item.Type.AsDslType(item.Store);
				if(itemDslType == DslDataType.String)
					suffix = "*"; // strings are allready char*
				paramList.Add(string.Format("{0}{2} {1}", item.Type.AsCType(item.Store), UniqueNameProvider.FormatCodeName(item.Name), suffix));
			}
			
			foreach (var item in flowElement.Outputs) {
				paramList.Add(string.Format("{0}* {1}", item.Type.AsCType(item.Store), UniqueNameProvider.FormatCodeName(item.Name)));
			}
			
			sb.Append(String.Join(", ", paramList.ToArray()));
			sb.Append(")");

			return sb.ToString();
		}
		
		/// <summary>
		/// For each incoming Record link that comes from a whole Record element rather than one of
		/// its fields, emits a line that returns when IS_USER_STRUCT_TYPE(param, RecordId) is
		/// false, then an EXPAND_USER_STRUCT line for a variable named &lt;param&gt;Expanded. The
		/// given comment text follows after a blank line.
		/// </summary>
		public static string GenerateFunctionContent(CodeBlock flowElement, string comment) {
			var sb = new StringBuilder();
			var recList =
				from FlowElementReferencesTargetFlowElements l in FlowElementReferencesTargetFlowElements.GetLinksToSourceFlowElements(flowElement) 
				where l.Type.AsDslType(l.Store)==DslDataType.Record 
				&& l.SourceFlowElement is Record 
				&& l.SourceField==null 
				select new {
				   Record = l.SourceFlowElement as Record,
				   Parameter = ((l.TargetField as CodeBlockFieldBase).Name)
				};
			
			foreach (var item in recList) {
				var param = UniqueNameProvider.FormatCodeName(item.Parameter);
				sb.AppendFormatLine("if( !IS_USER_STRUCT_TYPE({0}, {1}) ) return;", param, item.Record.RecordId);
				var name = UniqueNameProvider.FormatCodeName(item.Parameter + "Expanded");
				sb.AppendFormatLine("EXPAND_USER_STRUCT({0}, {1}, {2});", name, RecordGenerator.RecordType(item.Record), param);
			}

			
			sb.AppendLine();
			sb.AppendLine(comment);
			
			return sb.ToString();
		}

		public static string GenerateFunctionName(string prefix, CodeBlock flowElement, UniqueNameProvider globalNameProiver) {
			if (globalNameProiver == null)
				globalNameProiver = new UniqueNameProvider();
			
			// The prefix plus an underscore is formatted together with the name, so prefix "cb"
			// and block "My Block" give "cb_My Block", then "cb_MyBlock". A second block with the
			// same formatted name gets "cb_MyBlock_1".
			return globalNameProiver.GetName(flowElement, prefix+"_");
		}
	}
}
