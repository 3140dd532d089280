#region Using directives

using System.Collections.Generic;
using Microsoft.VisualStudio.TextTemplating;
using System.Text;

#endregion

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// This is the directive processor for Datastructure directive.
	/// </summary>
	public sealed class DatastructuresDirectiveProcessor : DatastructuresDirectiveProcessorBase
    {
		/// <summary>
		/// The constructor.
		/// </summary>
		public DatastructuresDirectiveProcessor():base()
        {
        }

		/// <summary>
		/// Generates the output result.
		/// </summary>
		/// <param name="directiveName">The directive that's being processed.</param>
		/// <param name="codeBuffer">The StringBuilder used to generate the code.</param>
		/// <param name="languageProvider">The CodeDomProvider used to generate the code.</param>
		/// <param name="requiresArguments">An IDictionary with arguments for the required properties.</param>
		/// <param name="providesArguments">An IDictionary with arguments for the provides properties.</param>
		protected override void GenerateTransformCode(string directiveName, StringBuilder codeBuffer, System.CodeDom.Compiler.CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			// The base members are written first, so the FileName field appears after the model
			// field, property and helper.
			base.GenerateTransformCode(directiveName, codeBuffer, languageProvider, requiresArguments, providesArguments);

			// This emits a public string field that holds the resolved model path, in the template's
			// language. With default names and C#, this gives public string FileName = "C:\\m\\a.ds";.
			System.CodeDom.CodeMemberField fileNameField = new System.CodeDom.CodeMemberField(typeof(string), providesArguments["FileName"]);
			fileNameField.Attributes = System.CodeDom.MemberAttributes.Public;
			fileNameField.InitExpression = new System.CodeDom.CodePrimitiveExpression(requiresArguments["FileName"]);
			using (System.IO.StringWriter codeWriter = new System.IO.StringWriter(codeBuffer, System.Globalization.CultureInfo.InvariantCulture))
			{
				languageProvider.GenerateCodeFromMember(fileNameField, codeWriter, new System.CodeDom.Compiler.CodeGeneratorOptions());
			}
			codeBuffer.AppendLine();
		}

		/// <summary>
		/// Initializes the provide dictionary.
		/// </summary>
		/// <param name="directiveName">The directive.</param>
		/// <param name="providesDictionary">The provides dictionary.</param>
        protected override void InitializeProvidesDictionary(string directiveName, IDictionary<string, string> providesDictionary)
		{
			base.InitializeProvidesDictionary(directiveName, providesDictionary);
            // FileName is also exposed as a provides parameter, so a template can rename the
            // emitted path field.
            providesDictionary.Add("FileName", "FileName");
		}
    }
}
