/*
 * Provides the shared machinery for turning a model element into C or C# source text.
 * GenerateBehavior creates a fresh StringBuilder and then calls the virtual generateBehavior,
 * which a subclass overrides to append statements through the protected helpers for declarations,
 * calls, comments and assignments. All helpers write into the shared sb field, so they only work
 * during or after a GenerateBehavior call. The target field decides how strings and records are
 * emitted.
 */
using System;
using System.Linq;
using System.Text;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.HardwareDescription.Data;

namespace ValraLix.Flow.CodeGen {
	/// <summary>
	/// Base class for algorithmic generation
	/// </summary>
	public abstract class BlockGeneratorBase {

		protected HardwareDescriptionModel hardware;
		protected GeneratorTarget target;
		
		protected BlockGeneratorBase (HardwareDescriptionModel hardware, GeneratorTarget target)
		{
			this.hardware = hardware;
			this.target = target;
		}

		public enum GeneratorTarget {
			C,
			CSharp
		}

		/// <summary>
		/// Output buffer shared by all helpers; it is null until GenerateBehavior runs and is
		/// replaced on each run, so text from an earlier run is discarded.
		/// </summary>
		protected internal StringBuilder sb;

		public String GenerateBehavior() {
			sb = new StringBuilder();
			generateBehavior();
			return sb.ToString();
		}
		
		public virtual void generateBehavior() {
			throw new NotImplementedException();
		}

		protected void VariableDeclaration(DataTypes.DataTypeString type, Microsoft.VisualStudio.Modeling.Store store, string variableName) {
			String typeName = type.AsCType(store);
			String typeSize = "";
			// In C a string variable becomes a fixed-size array, so a String variable s yields
			// "<ctype> s[STRING_LENGTH];", while C# gets a plain declaration.
			if( target == GeneratorTarget.C && type.AsDslType(store) == DslDataType.String)
				typeSize = "[STRING_LENGTH]";
			sb.AppendFormatLine("{0} {1}{2};", typeName, variableName, typeSize);
		}

		protected void FunctionCall(string call, CallArguments args) {
			sb.AppendFormatLine("{0}({1});", call, args.GetArgumentList());
		}

		protected void FunctionCall(string call, CallArguments args, string returnVariable) {
			sb.AppendFormatLine("{2} = {0}({1});", call, args.GetArgumentList(), returnVariable);
		}

		protected void FunctionCall(CallParameter call, CallArguments args) {
			if( call.HasFunction )
				FunctionCall(call.Function, args);
		}
		
		protected void FunctionCall(CallParameter call, string arg, DslDataType type) {
			if(call.HasFunction) {
				// A non-empty ParameterReferenceType passes the single argument by reference, but
				// C strings are passed by value because their C declaration is already an array.
				AddCallArgumentType fp = call.ParameterReferenceType == "" ? AddCallArgumentType.ByValue : AddCallArgumentType.ByReference;
				if( type == DslDataType.String && target == GeneratorTarget.C)
					fp = AddCallArgumentType.ByValue;
				var ca = new CallArguments();
				ca.Add(1, arg, fp);
				sb.AppendFormatLine("{0}({1});", call.Function, ca.GetArgumentList());
			}
		}
		
		protected void Comment(string str) {
			sb.AppendLine("// " + str);
		}

		protected void Assignment(String from, String into, DslDataType dslType) {
			Assignment(from, into, dslType, -1);
		}

		/// <summary>
		/// A negative stringLength falls back to the STRING_LENGTH macro, e.g. a C String
		/// assignment from a into b with length 16 emits "memcpy(b, a, 16);". Records are rejected
		/// for C, and any type outside the listed cases throws.
		/// </summary>
		protected void Assignment(String from, String into, DslDataType dslType, int stringLength) {
			if(dslType == DslDataType.Record && target == GeneratorTarget.C)
				throw new NotImplementedException("Cannot generate assignment for Records.");
			String stringLen;
			switch (dslType) {
				case DslDataType.Bit:
				case DslDataType.Bool:
				case DslDataType.Int:
				case DslDataType.Record:
				case DslDataType.Code:
					sb.AppendFormatLine("{0} = {1};", into, from);
					break;
				case DslDataType.String:

					if(target == GeneratorTarget.CSharp) {
						sb.AppendFormatLine("{0} = {1};", into, from);
					} else {
						if (stringLength < 0)
							stringLen = "STRING_LENGTH";
						else
							stringLen = stringLength.ToString();
						sb.AppendFormatLine("memcpy({0}, {1}, {2});", into, from, stringLen);
					}
					break;
				default:
					throw new ArgumentOutOfRangeException("dslType");
			}
		}

		protected string ParameterValue(bool b) {
			return ParameterValue(b ? "true" : "false", DslDataType.Bool);
		}
		
		/// <summary>
		/// Turns a literal into source text: Bit, Bool and Int pass through unchanged, String is
		/// wrapped in double quotes, and Code, Record or any other type throws.
		/// </summary>
		protected string ParameterValue(String str, DslDataType type) {
			switch (type) {
				case DslDataType.Bit:
				case DslDataType.Bool:
				case DslDataType.Int:
					return str;
				case DslDataType.String:
					return "\""+str+"\"";
				case DslDataType.Code:
				default:
					throw new ArgumentOutOfRangeException("type");
			}
		}
	}
}
