/*
 * Implements the text-template directive processor for the "HardwareDescription" directive and
 * writes the code that loads a HardwareDescription model into the generated transformation class.
 * For each directive, the base RequiresProvidesDirectiveProcessor fills default arguments from the
 * two Initialize methods, lets PostProcessArguments resolve the model path, and then asks for
 * three kinds of code. Those are class members (a model field, a read-only property and a path
 * helper), pre-initialization code that registers the domain model, and post-initialization code
 * that loads the file inside a store transaction and can then validate it. The
 * oneTimeCodeGenerated flag is cleared at the start of each run so the path helper is emitted at
 * most once per template. The import and reference lists let the generated class compile against
 * the modeling assemblies.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Globalization;
using System.IO;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.TextTemplating;

namespace ValraLix.Flow.HardwareDescription
{
	#region Directive Processor

	/// <summary>
	/// Directive processor for templates of the language: HardwareDescription
	/// </summary>
	public class HardwareDescriptionDirectiveProcessorBase : RequiresProvidesDirectiveProcessor
	{

		#region Fields

		/// <summary>
		/// The friendly name of this directive processor
		/// </summary>
		public const string HardwareDescriptionDirectiveProcessorName = "HardwareDescriptionDirectiveProcessor";

		#region Directive parameter names

		/// <summary>
		/// Path of the model file to load. Its null default marks it as an argument the template
		/// must supply. PostProcessArguments turns it into a resolved path before any code is
		/// generated.
		/// </summary>
		private const string requiresFileParameter = "FileName";

        /// <summary>
        /// Validation categories passed to ValidateStore in the generated code. The empty default
        /// makes the argument optional, and an empty value means no validation call is generated.
        /// </summary>
        private const string requiresValidationParameter = "Validation";

		/// <summary>
		/// Provides argument whose value names the generated members. With the default value, the
		/// property is HardwareDescriptionModel, the field is hardwaredescriptionmodelValue and the
		/// transaction variable is hardwaredescriptionmodelTransaction.
		/// </summary>
		private const string providesModelParameter = "HardwareDescriptionModel";

        private const string defaultProvidesModelParameter = "HardwareDescriptionModel";

		#endregion

		#region Other fields

		/// <summary>
		/// Matched with ordinal, case-insensitive comparison, so "hardwaredescription" and
		/// "HARDWAREDESCRIPTION" are both accepted.
		/// </summary>
		private const string supportedDirectiveName = "HardwareDescription";

        // true if the one-time code has already been generated
        private bool oneTimeCodeGenerated = false;
		#endregion
		#endregion
		#region Properties

		/// <summary>
		/// The friendly name of this directive processor
		/// </summary>
		protected override string FriendlyName
		{
			get { return "HardwareDescriptionDirectiveProcessor"; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns true if the directive is supported
		/// </summary>
		/// <param name="directiveName">The name of the directive</param>
		/// <returns>True if the directive is supported by this processor, false otherwise</returns>
		public override bool IsDirectiveSupported(string directiveName)
		{
			return StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0;
		}

		/// <summary>
		/// Performs processing prior to code generation
		/// </summary>
		public override void StartProcessingRun(CodeDomProvider languageProvider, String templateContents, CompilerErrorCollection errors)
		{
            // Cleared for every run so a helper emitted for an earlier template does not stop the
            // next template from getting its own.
            oneTimeCodeGenerated = false;
			base.StartProcessingRun(languageProvider, templateContents, errors);
		}

        /// <summary>
        /// Fills the dictionary with requires arguments
        /// </summary>
        protected override void InitializeRequiresDictionary(string directiveName, IDictionary<string, string> requiresDictionary)
        {
            // Only this processor's directive gets defaults. Existing keys are kept so values
            // already present are not overwritten.
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
            {
                if (!requiresDictionary.ContainsKey(requiresFileParameter)) requiresDictionary[requiresFileParameter] = null;
                if (!requiresDictionary.ContainsKey(requiresValidationParameter)) requiresDictionary[requiresValidationParameter] = String.Empty;
            }
        }

		/// <summary>
		/// Fills the dictionary with provides arguments
		/// </summary>
		protected override void InitializeProvidesDictionary(string directiveName, IDictionary<string, string> providesDictionary)
		{
			if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
				// A template may rename the provided member. For example, renaming it to "Model"
				// yields property "Model" and field "modelValue".
				if (!providesDictionary.ContainsKey(providesModelParameter)) providesDictionary[providesModelParameter] = defaultProvidesModelParameter;
			}
		}

		/// <summary>
		/// Generates code to be added to the generated text transformation class
		/// </summary>
		protected override void GenerateTransformCode(string directiveName, StringBuilder codeBuffer, CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
                // With no language provider, no members are emitted and the one-time flag stays
                // unset.
                if (languageProvider != null)
                {
                    CodeMemberField field = new CodeMemberField();
                    // The field name is the provides value in invariant lower case plus "Value".
                    // The property getter and the post-initialization assignment both rebuild this
                    // same name, so the three must stay in step.
                    field.Name = providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) + "Value";
                    field.Type = new CodeTypeReference(typeof(HardwareDescriptionModel));
                    field.Attributes = MemberAttributes.Private;
                    CodeMemberProperty property = new CodeMemberProperty();
                    property.Name = providesArguments[providesModelParameter];
                    property.Type = new CodeTypeReference(typeof(HardwareDescriptionModel));
                    // The property is private and has only a getter returning the field, so
                    // template code reads the loaded model but cannot replace it.
                    property.Attributes = MemberAttributes.Private;
                    property.HasSet = false;
                    property.HasGet = true;
                    property.GetStatements.Add(new CodeMethodReturnStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), field.Name)));

                    CodeMemberMethod method = null;
                    // The helper method is built only for the first directive in a run. A second
                    // directive in the same template would otherwise produce a second method with
                    // the same name.
                    if (!oneTimeCodeGenerated)
                    {
                        // The helper is skipped when the template path is not an existing file,
                        // for example when the template text has no backing file.
                        if (System.IO.File.Exists(Host.TemplateFile))
                        {
                            method = new CodeMemberMethod();
                            method.Name = "ConvertHardwareDescriptionModelRelativePathToTemplateRelativePath";
                            method.ReturnType = new CodeTypeReference(typeof(string));
                            method.Parameters.Add(new CodeParameterDeclarationExpression(typeof(string), "path"));
                            method.Attributes = MemberAttributes.Public;
                            // The resolved model path and the template path are baked into the
                            // generated method as string literals.
                            CodeVariableDeclarationStatement declaration = new CodeVariableDeclarationStatement(typeof(string), "modelPath", new CodePrimitiveExpression(requiresArguments[requiresFileParameter]));
                            method.Statements.Add(declaration);
                            declaration = new CodeVariableDeclarationStatement(typeof(string), "templatePath", new CodePrimitiveExpression(Host.TemplateFile));
                            method.Statements.Add(declaration);

                            // The generated method returns
                            // ModelingTextTransformation.ConvertModelRelativePathToTemplateRelativePath(modelPath,
                            // templatePath, path). This is why that assembly is added in
                            // GetReferencesForProcessingRun.
                            CodeMethodReturnStatement returnStatement = new CodeMethodReturnStatement(new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeTypeReferenceExpression("Microsoft.VisualStudio.TextTemplating.VSHost.ModelingTextTransformation"), "ConvertModelRelativePathToTemplateRelativePath"), new CodeVariableReferenceExpression("modelPath"), new CodeVariableReferenceExpression("templatePath"), new CodeVariableReferenceExpression("path")));
                            method.Statements.Add(returnStatement);
                        }
                    }
                    // Generated code uses C-style bracing, four-space indentation and members in
                    // the order written.
                    CodeGeneratorOptions codeGeneratorOptions = new CodeGeneratorOptions
                    {
                        BlankLinesBetweenMembers = true,
                        IndentString = "    ",
                        VerbatimOrder = true,
                        BracingStyle = "C"
                    };

                    // The StringWriter wraps codeBuffer, so every generated member is appended
                    // directly to the buffer the base class supplied.
                    using (StringWriter writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
                    {
                        languageProvider.GenerateCodeFromMember(field, writer, codeGeneratorOptions);
                        languageProvider.GenerateCodeFromMember(property, writer, codeGeneratorOptions);
                        // Generate the code to be added to the TextTransformation class
                        if (method != null)
                        {
                            languageProvider.GenerateCodeFromMember(method, writer, codeGeneratorOptions);
                        }
                    }
                    // Set even when the helper was skipped because the template file was missing,
                    // so later directives in the same run never build it.
                    oneTimeCodeGenerated = true;
                }
			}
		}

		/// <summary>
		/// Generates code to be inserted in the Initialize method before the InitializeComponent call
		/// </summary>
		protected override void GeneratePreInitializationCode(string directiveName, StringBuilder codeBuffer, CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
				if (languageProvider != null)
				{
                    // Holds one type name, so the loop emits a single statement:
                    // this.AddDomainModel(typeof(ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel)).
                    string[] namespaces = new[] { typeof(HardwareDescriptionDomainModel).FullName };
                    CodeGeneratorOptions codeGeneratorOptions = new CodeGeneratorOptions
                    {
                        BlankLinesBetweenMembers = true,
                        IndentString = "    ",
                        VerbatimOrder = true,
                        BracingStyle = "C"
                    };

                    // Generate the code to be added to the Initialize method
                    using (StringWriter writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
                    {
                        foreach (string helper in namespaces)
                        {
                            CodeExpressionStatement statement = new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "AddDomainModel"), new CodeTypeOfExpression(helper)));
                            languageProvider.GenerateCodeFromStatement(statement, writer, codeGeneratorOptions);
                        }
                    }
				}
			}
		}

	    /// <summary>
	    /// Selects which load call is generated in GeneratePostInitializationCode. It returns false
	    /// here, and the sealed subclass does not override it, so only LoadModel is emitted unless
	    /// a derived class returns true.
	    /// </summary>
	    protected virtual bool LoadDiagramData
	    {
	        get { return false; }
	    }


	    /// <summary>
        /// Generates code to be inserted in the Initialize method after the InitializeComponent method
        /// </summary>
        protected override void GeneratePostInitializationCode(string directiveName, StringBuilder codeBuffer, CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
        {
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
            {
                // Already resolved to a full path by PostProcessArguments.
                string modelFile = requiresArguments[requiresFileParameter];
                if (!string.IsNullOrEmpty(modelFile) && File.Exists(modelFile))
                {
                    // The reader detects the encoding from a byte order mark. Peek forces a first
                    // read so CurrentEncoding reflects that detection before the host output
                    // encoding is set to match the model file.
                    using (var reader = new StreamReader(modelFile, true)) { reader.Peek(); Host.SetOutputEncoding(reader.CurrentEncoding, false); }
                }
                if (languageProvider != null)
                {
                    string transactionName = providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) + "Transaction";
                    // Declared outside the try and initialized to null, so the generated finally
                    // block can tell whether BeginTransaction ever returned.
                    CodeVariableDeclarationStatement transactionDeclaration = new CodeVariableDeclarationStatement(new CodeTypeReference(typeof(Transaction)), transactionName, new CodePrimitiveExpression(null));

                    CodeMethodInvokeExpression enableDiagramRules = null;
                    CodeVariableDeclarationStatement diagramFileDeclaration = null;
                    CodeAssignStatement diagramFileAssignStatement = null;
                    CodeMethodInvokeExpression loadCallInstructions;
                    if (LoadDiagramData)
                    {
                        // Generated call:
                        // HardwareDescriptionSerializationHelper.Instance.LoadModelAndDiagram(serializationResult,
                        // this.Store, modelFile, diagramFileName, null, null, null). The model
                        // path is a literal and the diagram name is a local variable.
                        loadCallInstructions = new CodeMethodInvokeExpression(
                            new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(HardwareDescriptionSerializationHelper)), "Instance"), "LoadModelAndDiagram"),
                            new CodeVariableReferenceExpression("serializationResult"), 
                            new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Store"), 
                            new CodePrimitiveExpression(modelFile), 
                            new CodeVariableReferenceExpression("diagramFileName"),
                            new CodePrimitiveExpression(null),
                            new CodePrimitiveExpression(null),
                            new CodePrimitiveExpression(null)
                        );

                        // Turn on diagram fixup so that the diagram will be loaded when the model is loaded
                        enableDiagramRules = new CodeMethodInvokeExpression(
                            new CodeMethodReferenceExpression(new CodeTypeReferenceExpression("HardwareDescriptionDomainModel"), "EnableDiagramRules"),
                            new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Store"));

                        // string diagramFileName = hardwaredescriptionmodelfile + ".diagram";
                        diagramFileDeclaration = new CodeVariableDeclarationStatement(new CodeTypeReference("System.String"), "diagramFileName");
                        // The diagram path is the model path with ".diagram" appended. For
                        // example, C:\m\a.hd becomes C:\m\a.hd.diagram.
                        diagramFileAssignStatement = new CodeAssignStatement(
                            new CodeVariableReferenceExpression("diagramFileName"),
                            new CodeBinaryOperatorExpression(
                                new CodePrimitiveExpression(requiresArguments[requiresFileParameter]),
                                CodeBinaryOperatorType.Add,
                                new CodePrimitiveExpression(".diagram")));
                    }
                    else
                    {
                        // Generated call:
                        // HardwareDescriptionSerializationHelper.Instance.LoadModel(serializationResult,
                        // this.Store, modelFile, null, null, null).
                        loadCallInstructions = new CodeMethodInvokeExpression(
                            new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(HardwareDescriptionSerializationHelper)), "Instance"), "LoadModel"),
                            new CodeVariableReferenceExpression("serializationResult"), 
                            new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Store"), 
                            new CodePrimitiveExpression(modelFile), 
                            new CodePrimitiveExpression(null),
                            new CodePrimitiveExpression(null),
                            new CodePrimitiveExpression(null)
                        );
                    }
                    // Stores the load result in the field that the generated property returns.
                    CodeAssignStatement assignHardwareDescriptionModel = new CodeAssignStatement(
                        new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) + "Value"),
                        loadCallInstructions);


                    List<CodeStatement> transactionStatementList = new List<CodeStatement>();
                    // The try body runs in this order: create the SerializationResult, begin a
                    // "Load" transaction, load into the field, throw if loading failed, commit.
                    transactionStatementList.Add(new CodeVariableDeclarationStatement(new CodeTypeReference(typeof(SerializationResult)), "serializationResult", new CodeObjectCreateExpression(new CodeTypeReference(typeof(SerializationResult)))));

                    // Generated call: this.Store.TransactionManager.BeginTransaction("Load",
                    // true).
                    transactionStatementList.Add(new CodeAssignStatement(
                         new CodeVariableReferenceExpression(transactionName),
                         new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(
                             new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Store"), "TransactionManager"), "BeginTransaction", new CodePrimitiveExpression("Load"), new CodePrimitiveExpression(true))));
                    transactionStatementList.Add(assignHardwareDescriptionModel);
                    // The throw comes before Commit, so a failed load leaves the transaction
                    // uncommitted. It is then only disposed in the finally block, and the
                    // SerializationException carries the serialization result.
                    transactionStatementList.Add(new CodeConditionStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("serializationResult"), "Failed"),
                        new CodeThrowExceptionStatement(new CodeObjectCreateExpression(new CodeTypeReference(typeof(SerializationException)), new CodeVariableReferenceExpression("serializationResult")))));
                    transactionStatementList.Add(
                        new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(transactionName), "Commit")));
                    CodeStatement[] transactionStatements = transactionStatementList.ToArray();

                    // The null test covers the case where BeginTransaction itself threw and the
                    // variable was never assigned.
                    CodeConditionStatement finalizeInvokation = new CodeConditionStatement();
                    finalizeInvokation.Condition = new CodeBinaryOperatorExpression(
                        new CodeVariableReferenceExpression(transactionName),
                        CodeBinaryOperatorType.IdentityInequality,
                        new CodePrimitiveExpression(null));
                    finalizeInvokation.TrueStatements.Add(
                        new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(transactionName), "Dispose")));


                    // There are no catch clauses, so any load or serialization exception reaches
                    // the template host once the transaction is disposed.
                    CodeTryCatchFinallyStatement tryCatchFinallyStatement = new CodeTryCatchFinallyStatement(transactionStatements, new CodeCatchClause[] { }, new CodeStatement[] { finalizeInvokation });

                    string validation = requiresArguments[requiresValidationParameter];
                    CodeMethodInvokeExpression validationMethodInvokeExpression = null;
                    // Validation is generated only for a non-empty argument. It calls
                    // this.ValidateStore(validation, this.Errors) after the try/finally, so it
                    // runs only if loading did not throw.
                    if (!String.IsNullOrEmpty(validation))
                    {
                        validationMethodInvokeExpression = new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), "ValidateStore", new CodePrimitiveExpression(validation), new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Errors"));
                    }

                    CodeGeneratorOptions codeGeneratorOptions = new CodeGeneratorOptions
                    {
                        BlankLinesBetweenMembers = true,
                        IndentString = "    ",
                        VerbatimOrder = true,
                        BracingStyle = "C"
                    };

                    // Generate the code to be added to the Initialize method
                    using(StringWriter writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
                    {
                        // Emission order matters. Diagram rules are enabled before the load (see
                        // the comment above). The diagramFileName variable must be declared before
                        // the try body that reads it. The transaction variable must be declared
                        // before the finally block that tests it.
                        if (enableDiagramRules != null)
                        {
                            languageProvider.GenerateCodeFromStatement(new CodeExpressionStatement(enableDiagramRules), writer, codeGeneratorOptions);
                        }
                        if (diagramFileDeclaration != null)
                        {
                            languageProvider.GenerateCodeFromStatement(diagramFileDeclaration, writer, codeGeneratorOptions);
                            languageProvider.GenerateCodeFromStatement(diagramFileAssignStatement, writer, codeGeneratorOptions);
                        }
                        languageProvider.GenerateCodeFromStatement(transactionDeclaration, writer, codeGeneratorOptions);
                        languageProvider.GenerateCodeFromStatement(tryCatchFinallyStatement, writer, codeGeneratorOptions);
                        if (validationMethodInvokeExpression != null)
                        {
                            languageProvider.GenerateCodeFromStatement(new CodeExpressionStatement(validationMethodInvokeExpression), writer, codeGeneratorOptions);
                        }
                    }
                }
            }
		}

		/// <summary>
		/// Allows processing of directive arguments after the base class has ensured that all
		/// required arguments have been supplied.
		/// </summary>
		protected override void PostProcessArguments(string directiveName, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			// An argument such as ='model.hd' loses the leading '=' and then the surrounding
			// single quotes, giving model.hd. Host.ResolvePath then makes it a full path, which
			// the encoding check and the generated load code rely on.
			if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
                // Ensure that the model file name is fully qualified.
				requiresArguments[requiresFileParameter] = Host.ResolvePath(requiresArguments[requiresFileParameter].TrimStart('=').Trim('\''));
			}
		}

		/// <summary>
		/// Gets the list of imports to use for compiling the generated processor class
		/// </summary>
		public override string[] GetImportsForProcessingRun()
		{
            // The base list is kept, with null treated as empty, and three namespaces are appended
            // so generated code can name Store, the CodeDom types and the model types without
            // qualification.
            return new List<string>(base.GetImportsForProcessingRun() ?? new string[0]){
                    "Microsoft.VisualStudio.Modeling",
                    "System.CodeDom.Compiler", 
                    "ValraLix.Flow.HardwareDescription" }.ToArray();
		}

		/// <summary>
		/// Gets the list of assembly references to use for compiling the generated processor class
		/// </summary>
		public override string[] GetReferencesForProcessingRun()
		{
            // Adds this assembly, the assemblies holding Diagram and Store, and the text
            // templating modeling assembly by file name only, which holds
            // ModelingTextTransformation used by the generated path helper.
            return new List<string>(base.GetReferencesForProcessingRun() ?? new string[0]){
                    this.GetType().Assembly.Location,
                    typeof(Diagram).Assembly.Location,
                    typeof(Store).Assembly.Location,
                    @"Microsoft.VisualStudio.TextTemplating.Modeling.10.0.dll"
                    }.ToArray();
		}
		#endregion
	}
	#endregion

    /// <summary>
    /// Concrete, non-inheritable processor that uses the base behavior unchanged, including
    /// LoadDiagramData returning false.
    /// </summary>
    public sealed class HardwareDescriptionDirectiveProcessor : HardwareDescriptionDirectiveProcessorBase
    {}

}
