#region Using directives

using System;
using System.IO;
using System.Globalization;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Text;
using ValraLix.Flow.Datastructures;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.TextTemplating;

#endregion

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// This is the base class for the directive processor.
	/// </summary>
	public class DatastructuresDirectiveProcessorBase : RequiresProvidesDirectiveProcessor
	{
		/// <summary>
		/// Name of the directive processor.
		/// </summary>
		public const string DatastructuresDirectiveProcessorName = "DatastructuresDirectiveProcessor";

        /// <summary>
        /// Requires file parameter
        /// </summary>
        private const string requiresFileParameter = "FileName";

        /// <summary>
        /// Requires validation parameter
        /// </summary>
        private const string requiresValidationParameter = "Validation";

		/// <summary>
		/// Provides model parameter.
		/// </summary>
		private const string providesModelParameter = "DatastructureModel";

		/// <summary>
		/// Default provides model parameter.
		/// </summary>
		private const string defaultProvidesModelParameter = "DatastructureModel";

		/// <summary>
		/// The name of the supported directive.
		/// </summary>
		private const string supportedDirectiveName = "Datastructures";

		/// <summary>
		/// Determines whether the one-time generated code has been generated or not.
		/// </summary>
		private bool oneTimeCodeGenerated;
        
		/// <summary>
		/// The constructor.
		/// </summary>
		public DatastructuresDirectiveProcessorBase()
        {
        }

		/// <summary>
        /// Returns a friendly name for the directive processor.
        /// </summary>
        protected override string FriendlyName
		{
			get { return DatastructuresDirectiveProcessorName; }
		}

		/// <summary>
		/// Determines whether a directive is supported or not.
		/// </summary>
		/// <param name="directiveName">The name of the directive.</param>
		/// <returns>true if it is supported, false if not</returns>
		public override bool IsDirectiveSupported(string directiveName)
		{
			return StringComparer.OrdinalIgnoreCase.Compare(directiveName, DatastructuresDirectiveProcessorBase.supportedDirectiveName) == 0;
		}

		/// <summary>
		/// This method is called before the directives and the language are processed.
		/// It calls the 'StartProcessingRun' method on the base class.
		/// </summary>
		/// <param name="languageProvider">The CodeDomProvider object.</param>
		/// <param name="templateContents">The contents of the template that is going to be processed.</param>
		/// <param name="errors">A CompilerErrorCollection object that can be used to report errors.</param>
		public override void StartProcessingRun(CodeDomProvider languageProvider, String templateContents, CompilerErrorCollection errors)
		{
			// Reset on every run so that the helper method is emitted once per run. Without the
			// reset, a second transformation with this same instance would never emit it.
			this.oneTimeCodeGenerated = false;
			base.StartProcessingRun(languageProvider, templateContents, errors);
		}

		/// <summary>
		/// Called before any code is generated to validate required arguments.
		/// </summary>
		/// <param name="directiveName">The directive.</param>
        /// <param name="requiresDictionary">Dictionary that's being filled with all requires parameters</param>
		protected override void InitializeRequiresDictionary(string directiveName, IDictionary<string, string> requiresDictionary)
		{
			// Check if the directive is supported
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, DatastructuresDirectiveProcessorBase.supportedDirectiveName) == 0)
            {
                // A null default marks FileName as mandatory for the requires/provides processor,
                // so a directive without it is reported as an error.
                if (!requiresDictionary.ContainsKey(requiresFileParameter)) requiresDictionary[requiresFileParameter] = null;
                // An empty default makes Validation optional. An empty value later suppresses the
                // ValidateStore call.
                if (!requiresDictionary.ContainsKey(requiresValidationParameter)) requiresDictionary[requiresValidationParameter] = "";
			}
		}

		/// <summary>
		/// Called before any code is generated to validate provides arguments.
		/// </summary>
		/// <param name="directiveName">The directive.</param>
        /// <param name="providesDictionary">Dictionary that's being filled with all provides parameters</param>
		protected override void InitializeProvidesDictionary(string directiveName, IDictionary<string, string> providesDictionary)
		{
			// Check if the directive is supported
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, DatastructuresDirectiveProcessorBase.supportedDirectiveName) == 0)
			{
				// This is the default name of the generated model property. A template can rename
				// it through the provides argument, which also changes the field and transaction
				// names derived from it.
				if (!providesDictionary.ContainsKey(providesModelParameter)) providesDictionary[providesModelParameter] = DatastructuresDirectiveProcessorBase.defaultProvidesModelParameter;
			}
		}
		
		/// <summary>
		/// This method is called when all properties and directives have been set and we are about
		/// to translate the template. It generates a CodeMemberField, a CodeMemberProperty and a
		/// CodeMemberMethod (if the template is inside a model) and generates the code to a
		/// StringBuilder.
		/// </summary>
		/// <param name="directiveName">The directive that's being processed.</param>
		/// <param name="codeBuffer">The StringBuilder used to generate the code.</param>
		/// <param name="languageProvider">The CodeDomProvider used to generate the code.</param>
		/// <param name="requiresArguments">An IDictionary with arguments for the required properties.</param>
		/// <param name="providesArguments">An IDictionary with arguments for the provides properties.</param>
		protected override void GenerateTransformCode(string directiveName, StringBuilder codeBuffer, System.CodeDom.Compiler.CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			// Check if the directive is supported
			if(StringComparer.OrdinalIgnoreCase.Compare(directiveName, DatastructuresDirectiveProcessorBase.supportedDirectiveName) == 0)
			{
				// Generate code only if the language provider is not null
				if (languageProvider != null)
				{
					CodeMemberField modelValueMember = new CodeMemberField();
					// This field name must match the one assigned in
					// GeneratePostInitializationCode. For example, provides name "MyModel" gives
					// field "mymodelValue" and property "MyModel".
					modelValueMember.Name = providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) + "Value";
					modelValueMember.Type = new CodeTypeReference(typeof(Datastructures.DatastructureModel));
					modelValueMember.Attributes = MemberAttributes.Private;

					// Create the model property.
					CodeMemberProperty modelProperty = new CodeMemberProperty();
					modelProperty.Name = providesArguments[providesModelParameter];
					modelProperty.Type = new CodeTypeReference(typeof(Datastructures.DatastructureModel));
					
                    // The property is private, so only code inside the generated transformation
                    // class can reach the loaded model.
                    modelProperty.Attributes = MemberAttributes.Private;

                    // The property is read-only. The model is set only through the backing field
                    // during post-initialization.
                    modelProperty.HasSet = false;
					modelProperty.HasGet = true;
					modelProperty.GetStatements.Add(
						new CodeMethodReturnStatement(
						new CodeFieldReferenceExpression(
						new CodeThisReferenceExpression(),
						modelValueMember.Name)));

					// Add the method, but only once
					CodeMemberMethod convertTemplateRelativePathMethod = null;
					// The helper is emitted only for the first directive of a run, and only when
					// the template exists on disk, because its template path is baked in as a
					// literal.
					if (!this.oneTimeCodeGenerated && File.Exists(Host.TemplateFile))
					{
						convertTemplateRelativePathMethod = new CodeMemberMethod();
						convertTemplateRelativePathMethod.Name = "ConvertDatastructureModelRelativePathToTemplateRelativePath";
						convertTemplateRelativePathMethod.ReturnType = new CodeTypeReference(typeof(string));
						convertTemplateRelativePathMethod.Parameters.Add(new CodeParameterDeclarationExpression(typeof(string), "path"));
						convertTemplateRelativePathMethod.Attributes = MemberAttributes.Public;
						// Both paths are embedded as string literals at transform time. The
						// generated method converts relative to where the model and template were
						// when the template was processed, not where they are at run time.
						CodeVariableDeclarationStatement modelPath = new CodeVariableDeclarationStatement(typeof(string), "modelPath", new CodePrimitiveExpression(requiresArguments[requiresFileParameter]));
						convertTemplateRelativePathMethod.Statements.Add(modelPath);
						CodeVariableDeclarationStatement templatePath = new CodeVariableDeclarationStatement(typeof(string), "templatePath", new CodePrimitiveExpression(Host.TemplateFile));
						convertTemplateRelativePathMethod.Statements.Add(templatePath);
						CodeMethodReturnStatement convertPath = new CodeMethodReturnStatement(
							new CodeMethodInvokeExpression(
							new CodeMethodReferenceExpression(
							new CodeTypeReferenceExpression("Microsoft.VisualStudio.TextTemplating.VSHost.ModelingTextTransformation"),
							"ConvertModelRelativePathToTemplateRelativePath"),
							new CodeVariableReferenceExpression("modelPath"),
							new CodeVariableReferenceExpression("templatePath"),
							new CodeVariableReferenceExpression("path")));
						convertTemplateRelativePathMethod.Statements.Add(convertPath);
					}

					CodeGeneratorOptions options = new CodeGeneratorOptions();
					options.BlankLinesBetweenMembers = true;
					options.IndentString = "    ";
					// VerbatimOrder keeps members and statements in the order they are generated
					// here, which the load sequence relies on.
					options.VerbatimOrder = true;
					options.BracingStyle = "C";

					// The writer appends to the shared codeBuffer. Disposing it does not discard
					// what was written to the builder.
					using (StringWriter writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
					{
						languageProvider.GenerateCodeFromMember(modelValueMember, writer, options);
						languageProvider.GenerateCodeFromMember(modelProperty, writer, options);
						if (convertTemplateRelativePathMethod != null)
						{
							languageProvider.GenerateCodeFromMember(convertTemplateRelativePathMethod, writer, options);
						}
					}
					
					// Set even when the helper was skipped because the template file did not
					// exist. Later directives in the same run therefore never emit it, which
					// avoids duplicate member definitions when a template uses the directive more
					// than once.
					oneTimeCodeGenerated = true;
				}
			}
		}

		/// <summary>
		/// This method is called before we call the constructor of our host.
		/// This generates code for a reference to the domain-specific model assembly.
		/// </summary>
		/// <param name="directiveName">The directive that's being processed.</param>
		/// <param name="codeBuffer">The StringBuilder used to generate the code.</param>
		/// <param name="languageProvider">The CodeDomProvider used to generate the code.</param>
		/// <param name="requiresArguments">An IDictionary with arguments for the required properties.</param>
		/// <param name="providesArguments">An IDictionary with arguments for the provides properties.</param>
		protected override void GeneratePreInitializationCode(string directiveName, StringBuilder codeBuffer, System.CodeDom.Compiler.CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			// Check if the directive is supported
			if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, DatastructuresDirectiveProcessorBase.supportedDirectiveName) == 0)
			{
                // This single domain model is added to the store before the host runs. The length
                // check below is always true with this fixed list.
                var models = new String[] { "ValraLix.Flow.Datastructures.DatastructuresDomainModel" };

				// Only do this if there is a language provider and there is at least one domain-specific model referenced
				if (languageProvider != null && models.Length > 0)
				{
					CodeGeneratorOptions options = new CodeGeneratorOptions();
					options.BlankLinesBetweenMembers = true;
					options.IndentString = "    ";
					options.VerbatimOrder = true;
					options.BracingStyle = "C";

					using (StringWriter writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
					{
                        // For each referenced domain model, create one statement to add this domain model.
                        foreach (var modelType in models)
                        {
                            CodeExpressionStatement addDomainModelExpressionStatement = new CodeExpressionStatement(
                                new CodeMethodInvokeExpression(
                                new CodeMethodReferenceExpression(
                                new CodeThisReferenceExpression(),
                                "AddDomainModel"),
                                new CodeTypeOfExpression(modelType)));

                            languageProvider.GenerateCodeFromStatement(addDomainModelExpressionStatement, writer, options);
                        }
					}
				}
			}
		}

		/// <summary>
        /// This method can be overriden to indicate diagram files should be loaded as well.
		/// </summary>
		protected virtual bool LoadDiagramData { get { return false; } }

		/// <summary>
		/// This method is called before we call the constructor of our host.
		/// This generates the code to instantiate the host and load the domain-specific model and diagram. Furthermore
		/// a transaction is started if we want to propagate changes to the model.
		/// </summary>
		/// <param name="directiveName">The directive that's being processed.</param>
		/// <param name="codeBuffer">The StringBuilder used to generate the code.</param>
		/// <param name="languageProvider">The CodeDomProvider used to generate the code.</param>
		/// <param name="requiresArguments">An IDictionary with arguments for the required properties.</param>
		/// <param name="providesArguments">An IDictionary with arguments for the provides properties.</param>
		protected override void GeneratePostInitializationCode(string directiveName, StringBuilder codeBuffer, System.CodeDom.Compiler.CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			// Check if the directive is supported
			if(StringComparer.OrdinalIgnoreCase.Compare(directiveName, DatastructuresDirectiveProcessorBase.supportedDirectiveName) == 0)
			{
				string modelRelativePath = requiresArguments[requiresFileParameter];
				// Output encoding follows the model file only when the resolved path exists.
				// Otherwise the host's encoding is left unchanged.
				if (!String.IsNullOrEmpty(modelRelativePath) && File.Exists(modelRelativePath))
				{
					// The false argument means the encoding is not treated as coming from an
					// output directive.
					using (var reader = new StreamReader(modelRelativePath, true)) { reader.Peek(); this.Host.SetOutputEncoding(reader.CurrentEncoding, false); }
				}

				// Only generate code if we can be sure the provider is not null
				if (languageProvider != null)
				{
					CodeMethodInvokeExpression loadDomainModelExpression;
					// The transaction variable is named after the provides name, so two directives
					// with different provides names declare distinct locals. For example,
					// "DatastructureModel" gives "datastructuremodelTransaction".
					string transactionName = providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) + "Transaction";
					CodeVariableDeclarationStatement defineTransactionVariable = new CodeVariableDeclarationStatement(new CodeTypeReference(typeof(Transaction)), transactionName, new CodePrimitiveExpression(null));
					CodeBinaryOperatorExpression transactionIsNotNull = new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(transactionName), CodeBinaryOperatorType.IdentityInequality, new CodePrimitiveExpression(null));
					CodeConditionStatement disposeTransactionStatement = new CodeConditionStatement(transactionIsNotNull, new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(transactionName), "Dispose")));
					List<CodeStatement> tryStatementList = new List<CodeStatement>();
					CodeVariableDeclarationStatement serializationResultVariable = new CodeVariableDeclarationStatement(new CodeTypeReference(typeof(SerializationResult)), "serializationResult", new CodeObjectCreateExpression(new CodeTypeReference(typeof(SerializationResult))));
					CodeMethodInvokeExpression enableRulesExpression = null;
					CodeVariableDeclarationStatement diagramFileNameVariable = null;
					CodeAssignStatement defineDiagramFileNameStatement = null;

					// Load with Diagram data
					if(LoadDiagramData)
					{
						// Diagram rules are enabled on the store before loading, because the
						// generated statements are written ahead of the load.
						enableRulesExpression = new CodeMethodInvokeExpression(
							new CodeMethodReferenceExpression(new CodeTypeReferenceExpression("DatastructuresDomainModel"), "EnableDiagramRules"),
							new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Store"));
						diagramFileNameVariable = new CodeVariableDeclarationStatement(new CodeTypeReference("System.String"), "diagramFileName");
						defineDiagramFileNameStatement = new CodeAssignStatement(
							new CodeVariableReferenceExpression("diagramFileName"),
							new CodeBinaryOperatorExpression(new CodePrimitiveExpression(requiresArguments[requiresFileParameter]), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(".diagram")));

						loadDomainModelExpression = new CodeMethodInvokeExpression(
									new CodeMethodReferenceExpression(
									new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(DatastructuresSerializationHelper)), "Instance"),
									"LoadModelAndDiagram"),
									new CodeVariableReferenceExpression("serializationResult"),
                                    new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Store"),
									new CodePrimitiveExpression(requiresArguments[requiresFileParameter]),
									new CodeVariableReferenceExpression("diagramFileName"),
									new CodePrimitiveExpression(null),
									new CodePrimitiveExpression(null),
									new CodePrimitiveExpression(null));
					}
					// Load without Diagram data
					else
					{
						loadDomainModelExpression = new CodeMethodInvokeExpression(
							new CodeMethodReferenceExpression(
							new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(DatastructuresSerializationHelper)), "Instance"),
							"LoadModel"),
							new CodeVariableReferenceExpression("serializationResult"),
                            new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Store"),
							new CodePrimitiveExpression(requiresArguments[requiresFileParameter]),
							new CodePrimitiveExpression(null),
							new CodePrimitiveExpression(null),
							new CodePrimitiveExpression(null));
					}
					
					CodeAssignStatement assignDomainModelToProperty = new CodeAssignStatement(
						new CodeFieldReferenceExpression(
						new CodeThisReferenceExpression(),
						providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) + "Value"),
						loadDomainModelExpression);

					tryStatementList.Add(serializationResultVariable);
					// The transaction is opened before the load so that all deserialization
					// happens inside it. If loading fails, the throw below skips Commit, and the
					// finally block only disposes the uncommitted transaction.
					tryStatementList.Add(
							new CodeAssignStatement(
							new CodeVariableReferenceExpression(transactionName),
							new CodeMethodInvokeExpression(
							new CodePropertyReferenceExpression(
							new CodePropertyReferenceExpression(
							new CodeThisReferenceExpression(),
							"Store"),
							"TransactionManager"),
							"BeginTransaction", new CodePrimitiveExpression("Load"), new CodePrimitiveExpression(true)
							)));
					tryStatementList.Add(assignDomainModelToProperty);
					// The failure check runs after the field assignment, so the field may already
					// hold a partially loaded model when the exception is raised.
					tryStatementList.Add(
									new CodeConditionStatement(
										new CodePropertyReferenceExpression(
									new CodeVariableReferenceExpression("serializationResult"),
									"Failed"),
									new CodeThrowExceptionStatement(
									new CodeObjectCreateExpression(
									new CodeTypeReference(typeof(SerializationException)),
									new CodeVariableReferenceExpression("serializationResult"))))
									);
					
					tryStatementList.Add(new CodeExpressionStatement(
						new CodeMethodInvokeExpression(
					new CodeVariableReferenceExpression(transactionName),
					"Commit")));

					// There are no catch clauses, so load and serialization exceptions propagate
					// out of the generated initialization code after the transaction is disposed.
					CodeTryCatchFinallyStatement tryCatchFinally = new CodeTryCatchFinallyStatement(
						tryStatementList.ToArray(),
						new CodeCatchClause[] { },
						new CodeConditionStatement[] {disposeTransactionStatement}
						);
					
					// Validation is emitted after the try block, so it only runs when loading did
					// not throw. An empty category, which is the default, emits no validation call
					// at all.
					string validationCategory = requiresArguments[requiresValidationParameter];
					CodeMethodInvokeExpression validateStoreCall = null;
					if (!string.IsNullOrEmpty(validationCategory))
					{
						validateStoreCall = new CodeMethodInvokeExpression(
							new CodeThisReferenceExpression(),
							"ValidateStore",
							new CodePrimitiveExpression(validationCategory),
							new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Errors"));
					}
					CodeGeneratorOptions options = new CodeGeneratorOptions();
					options.BlankLinesBetweenMembers = true;
					options.IndentString = "    ";
					options.VerbatimOrder = true;
					options.BracingStyle = "C";
					using (StringWriter writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
					{
						if (enableRulesExpression != null)
						{
							languageProvider.GenerateCodeFromStatement(new CodeExpressionStatement(enableRulesExpression), writer, options);
						}
						if (diagramFileNameVariable != null)
						{
							languageProvider.GenerateCodeFromStatement((CodeStatement)diagramFileNameVariable, writer, options);
							languageProvider.GenerateCodeFromStatement((CodeStatement)defineDiagramFileNameStatement, writer, options);
						}
						languageProvider.GenerateCodeFromStatement(defineTransactionVariable, writer, options);
						languageProvider.GenerateCodeFromStatement(tryCatchFinally, writer, options);
						if (validateStoreCall != null)
						{
							languageProvider.GenerateCodeFromStatement(new CodeExpressionStatement(validateStoreCall), writer, options);
						}
					}
				}
			}
		}

		/// <summary>
		/// Converts the path of a model that's in the same folder or sub-folder to a T4 relative path.
		/// </summary>
		/// <param name="directiveName">The directive that's being processed.</param>
		/// <param name="requiresArguments">An IDictionary with arguments for the required properties.</param>
		/// <param name="providesArguments">An IDictionary with arguments for the provides properties.</param>
		protected override void PostProcessArguments(string directiveName, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			// Check if the directive is supported
			if(StringComparer.OrdinalIgnoreCase.Compare(directiveName, DatastructuresDirectiveProcessorBase.supportedDirectiveName) == 0)
			{
				// The file name is resolved by the host relative to the template. Every later use,
				// including the File.Exists check, the embedded literals and the load call, sees
				// this resolved path rather than the one written in the template.
				requiresArguments[requiresFileParameter] = Host.ResolvePath(requiresArguments[requiresFileParameter].TrimStart('=').Trim('\''));
			}
		}

		/// <summary>
		/// Returns a list of imports that are 'guaranteed' to be imported.
		/// </summary>
		/// <returns>An array with the names of the namespaces that are implicitly imported.</returns>
		public override string[] GetImportsForProcessingRun()
		{
			List<string> imports = new List<string>(base.GetImportsForProcessingRun() ?? new string[0]);
			// These namespaces are imported so that generated code and template code can use
			// Store, Transaction and the model types without qualification.
			imports.AddRange(new string[] {"Microsoft.VisualStudio.Modeling", "System.CodeDom.Compiler", "ValraLix.Flow.Datastructures"});
			return imports.ToArray();
		}

		/// <summary>
		/// Returns a list of referenced assemblies that are 'guaranteed' to be referenced.
		/// </summary>
		/// <returns>An array with the names of the assemblies that are implicitly referenced</returns>
		public override string[] GetReferencesForProcessingRun()
		{
			List<string> references = new List<string>(base.GetReferencesForProcessingRun() ?? new string[0]);
			// The assembly containing this processor is referenced so that the generated code can
			// resolve DatastructureModel and the serialization helper.
			references.AddRange(new string[]
                                    {
                                        GetType().Assembly.Location,
                                        typeof(Microsoft.VisualStudio.Modeling.Diagrams.Diagram).Assembly.Location,
                                        typeof(Microsoft.VisualStudio.Modeling.Store).Assembly.Location,
                                        "Microsoft.VisualStudio.TextTemplating.Modeling.10.0.dll"
                                    });
			return references.ToArray();
		}
	}
}
