/*
 * Implements a T4 directive processor for the DataFlow directive. It injects code into the
 * generated transformation class so that a template can load a dataflow model file and read it
 * through a property. The argument dictionaries are seeded with FileName, Validation and the
 * provided property name, and the file argument is resolved through the host.
 * GenerateTransformCode emits the model field, a read-only property and, once per processing run,
 * a path-conversion helper. The pre-initialization hook registers the domain model, and the
 * post-initialization hook emits a transactional load, an optional diagram load and an optional
 * validation call. The field name built from the provided name must be identical in the transform
 * code and the post-initialization code, and the sealed subclass adds a public string field that
 * carries the file name.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.TextTemplating;

namespace ValraLix.Flow.DataFlow
{
    /// <summary>
    /// RequiresProvidesDirectiveProcessor-derived class that can be accessed from the transformation template
    /// though the DirectiveProcessor directive "DataFlowDirectiveProcessor".
    /// </summary>
    public class DataFlowDirectiveProcessorBase : RequiresProvidesDirectiveProcessor
    {
        /// <summary>
        /// Returned by FriendlyName, so this is the name the host knows the processor by.
        /// </summary>
        public const string DataFlowDirectiveProcessorName = "DataFlowDirectiveProcessor";

        // Note that the parameter names are case-insensitive.

        // Required directive:
        // * Directive:
        //      <#@ DataFlow FileName="my.dataflow" Validation="message" #>
        // * Required arguments:
        //      FileName="my.dataflow": The dataflow file to load.
        private const string requiresFileParameter = "FileName";
        /// <summary>
        /// Names the validation to run after loading. An empty value suppresses the generated
        /// ValidateStore call.
        /// </summary>
        private const string requiresValidationParameter = "Validation";

        // Provides directive:
        // * Directive:
        //      <#@ DataFlow DataFlowModel="fieldName" #>
        // * Required arguments:
        //      DataFlowModel="fieldName": Defines the field that contains the DataFlowModel.
        private const string providesModelParameter = "DataFlowModel";
        /// <summary>
        /// Fallback property name used when the directive gives no DataFlowModel argument. With it,
        /// the template sees a property DataFlowModel backed by a field named dataflowmodelValue.
        /// </summary>
        private const string defaultProvidesModelParameter = "DataFlowModel";

        /// <summary>
        /// The only directive name this processor answers to. Every hook compares against it
        /// case-insensitively and ignores other directives.
        /// </summary>
        private const string supportedDirectiveName = "DataFlow";

        /// <summary>
        /// Set once transform code has been produced in the current processing run, so the
        /// path-conversion helper is emitted at most once per run. StartProcessingRun clears it.
        /// </summary>
        private bool oneTimeCodeGenerated;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DataFlowDirectiveProcessorBase()
        {
        }

        /// <summary>
        /// Gets a property indicating the friendly name of the directive processor.
        /// </summary>
        protected override string FriendlyName
        {
            get
            {
                return DataFlowDirectiveProcessorName;
            }
        }

        /// <summary>
        /// Determines if a given directive name is valid with this directive processor.
        /// </summary>
        /// <param name="directiveName">A string containing the directive name.</param>
        /// <returns>True if the directive is supported, false otherwise.</returns>
        public override bool IsDirectiveSupported(string directiveName)
        {
            // The comparison is ordinal and case-insensitive, so "DataFlow", "dataflow" and
            // "DATAFLOW" are all accepted.
            return StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0;
        }

        public override void StartProcessingRun(CodeDomProvider languageProvider,
                                                String templateContents,
                                                CompilerErrorCollection errors)
        {
            // Cleared before the base starts the run so that a new run can emit the helper method
            // again. A true value left over from an earlier run would suppress it.
            oneTimeCodeGenerated = false;
            base.StartProcessingRun(languageProvider, templateContents, errors);
        }

        /// <summary>
        /// Defines the names of the required parameters for the directive: FileName and Validation.
        /// </summary>
        /// <param name="directiveName">The name of the directive used in the template.</param>
        /// <param name="requiresDictionary">The dictionary of parameter names to initialize.</param>
        protected override void InitializeRequiresDictionary(string directiveName,
                                                             IDictionary<string, string> requiresDictionary)
        {
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
            {
                // The ContainsKey guards keep any value that is already present. FileName is
                // seeded with null, and Validation with an empty string, which the
                // post-initialization code reads as meaning that no validation is requested.
                if (!requiresDictionary.ContainsKey(requiresFileParameter)) requiresDictionary[requiresFileParameter] = null;
                if (!requiresDictionary.ContainsKey(requiresValidationParameter)) requiresDictionary[requiresValidationParameter] = "";
            }
        }

        /// <summary>
        /// Defines the name of the provided parameter for the directive: DataFlowModel.
        /// </summary>
        /// <param name="directiveName">The name of the directive used in the template.</param>
        /// <param name="providesDictionary">The dictionary of parameter names to initialize.</param>
        protected override void InitializeProvidesDictionary(string directiveName,
                                                             IDictionary<string, string> providesDictionary)
        {
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
            {
                // The default is seeded only when no value is present, so an explicit
                // DataFlowModel argument wins.
                if (!providesDictionary.ContainsKey(providesModelParameter)) providesDictionary[providesModelParameter] = defaultProvidesModelParameter;
            }
        }

        /// <summary>
        /// Writes class members into codeBuffer. Nothing is written, and the one-time flag stays
        /// unset, for other directive names or when languageProvider is null.
        /// </summary>
        protected override void GenerateTransformCode(string directiveName,
                                                      StringBuilder codeBuffer,
                                                      CodeDomProvider languageProvider,
                                                      IDictionary<string, string> requiresArguments,
                                                      IDictionary<string, string> providesArguments)
        {
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
            {
                if (languageProvider != null)
                {
                    // Generate the field that stores the data flow Model.
                    // Equivalent to:
                    // private DataFlowModel modelValue;
                    CodeMemberField modelField = new CodeMemberField();
                    // The field name is the provided name lower-cased with the invariant culture,
                    // plus "Value". For example, DataFlowModel="MyFlow" gives myflowValue.
                    // GeneratePostInitializationCode builds the same string to assign the loaded
                    // model, so the two must change together.
                    modelField.Name = providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) +
                        "Value";
                    modelField.Type = new CodeTypeReference(typeof(DataFlowModel));
                    modelField.Attributes = MemberAttributes.Private;

                    // Generate the property for the model field.
                    // Equivalent to:
                    // private DataFlowModel Model
                    // {
                    //      get
                    //      {
                    //          return this.modelValue;
                    //      }
                    // }
                    CodeMemberProperty modelProperty = new CodeMemberProperty();
                    // The property keeps the provided name unchanged. Because the field name is
                    // always five characters longer, the property and the field never clash.
                    modelProperty.Name = providesArguments[providesModelParameter];
                    modelProperty.Type = new CodeTypeReference(typeof(DataFlowModel));
                    modelProperty.Attributes = MemberAttributes.Private;
                    // Read-only: the getter just returns this.<field> and there is no setter.
                    modelProperty.HasSet = false;
                    modelProperty.HasGet = true;
                    modelProperty.GetStatements.Add(
                        new CodeMethodReturnStatement(
                            new CodeFieldReferenceExpression(
                                new CodeThisReferenceExpression(),
                                modelField.Name)));

                    CodeMemberMethod convertingMethod = null;
                    // The helper is generated only for the first DataFlow directive of a run. A
                    // later directive in the same template would otherwise emit a second method
                    // with the same name.
                    if (!oneTimeCodeGenerated)
                    {
                        // Without a template file on disk there is no template path to embed, so
                        // no helper is emitted. The flag is still set below, so later directives
                        // in the same run will not emit it either.
                        if (File.Exists(Host.TemplateFile))
                        {
                            // When we have a template file, we generate a method to convert
                            // the model path from model relative path to template relative path.
                            convertingMethod = new CodeMemberMethod();
                            convertingMethod.Name = "ConvertDataFlowModelRelativePathToTemplateRelativePath";
                            convertingMethod.ReturnType = new CodeTypeReference(typeof(string));
                            convertingMethod.Parameters.Add(
                                new CodeParameterDeclarationExpression(typeof(string), "path"));
                            convertingMethod.Attributes = MemberAttributes.Public;

                            // Both paths are baked into the generated method as string literals.
                            // modelPath is the FileName argument as it stands at generation time,
                            // and templatePath is the host's template file path.
                            CodeVariableDeclarationStatement modelPath =
                                new CodeVariableDeclarationStatement(
                                    typeof(string),
                                    "modelPath",
                                    new CodePrimitiveExpression(requiresArguments[requiresFileParameter]));
                            convertingMethod.Statements.Add(modelPath);
                            CodeVariableDeclarationStatement templatePath =
                                new CodeVariableDeclarationStatement(
                                    typeof(string),
                                    "templatePath",
                                    new CodePrimitiveExpression(Host.TemplateFile));
                            convertingMethod.Statements.Add(templatePath);

                            // The body returns
                            // ModelingTextTransformation.ConvertModelRelativePathToTemplateRelativePath(modelPath,
                            // templatePath, path), naming the type by a string. The assembly that
                            // holds that type is among the references added in
                            // GetReferencesForProcessingRun.
                            CodeMethodReturnStatement returningStatement =
                                new CodeMethodReturnStatement(
                                    new CodeMethodInvokeExpression(
                                        new CodeMethodReferenceExpression(
                                            new CodeTypeReferenceExpression("Microsoft.VisualStudio.TextTemplating.VSHost.ModelingTextTransformation"),
                                            "ConvertModelRelativePathToTemplateRelativePath"),
                                        new CodeVariableReferenceExpression("modelPath"),
                                        new CodeVariableReferenceExpression("templatePath"),
                                        new CodeVariableReferenceExpression("path")
                                    ));
                            convertingMethod.Statements.Add(returningStatement);
                        }
                    }

                    // Formatting shared by all three generating hooks: blank lines between
                    // members, four-space indentation, members written in the order given, and
                    // braces on their own lines.
                    CodeGeneratorOptions options = new CodeGeneratorOptions();
                    options.BlankLinesBetweenMembers = true;
                    options.IndentString = "    ";
                    options.VerbatimOrder = true;
                    options.BracingStyle = "C";

                    // The StringWriter writes straight into codeBuffer, so generated text is
                    // appended to whatever the buffer already holds. Disposing the writer leaves
                    // the buffer's contents in place.
                    using (StringWriter codeWriter = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
                    {
                        // Written in this order: field, property, then the optional helper.
                        languageProvider.GenerateCodeFromMember(modelField, codeWriter, options);
                        languageProvider.GenerateCodeFromMember(modelProperty, codeWriter, options);

                        if (convertingMethod != null)
                        {
                            languageProvider.GenerateCodeFromMember(convertingMethod, codeWriter, options);
                        }
                    }

                    // Set whenever members were generated, whether or not the helper was emitted.
                    oneTimeCodeGenerated = true;
                }
            }
        }

        /// <summary>
        /// Produces initialization statements rather than class members. Nothing is written for
        /// other directives or when languageProvider is null.
        /// </summary>
        protected override void GeneratePreInitializationCode(string directiveName,
                                                              StringBuilder codeBuffer,
                                                              CodeDomProvider languageProvider,
                                                              IDictionary<string, string> requiresArguments,
                                                              IDictionary<string, string> providesArguments)
        {
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
            {
                if (languageProvider != null)
                {
                    // Add the domain models.
                    string[] domainModels =
                    {
                        "ValraLix.Flow.DataFlow.DataFlowDomainModel",
                    };

                    // Add them.
                    // Equivalent to the C# statement:
                    // this.AddDomainModel(typeof(DataFlowDomainModel));
                    CodeGeneratorOptions options = new CodeGeneratorOptions();
                    options.BlankLinesBetweenMembers = true;
                    options.IndentString = "    ";
                    options.VerbatimOrder = true;
                    options.BracingStyle = "C";

                    using (StringWriter codeWriter = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
                    {
                        foreach (string model in domainModels)
                        {
                            CodeExpressionStatement statement =
                                new CodeExpressionStatement(
                                    new CodeMethodInvokeExpression(
                                        new CodeMethodReferenceExpression(new CodeThisReferenceExpression(),
                                                                          "AddDomainModel"),
                                        new CodeTypeOfExpression(model)));
                            languageProvider.GenerateCodeFromStatement(statement, codeWriter, options);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// False here and not overridden by the sealed subclass, so the diagram branches below are
        /// skipped and only the model is loaded. A derived class that returns true switches to
        /// LoadModelAndDiagram.
        /// </summary>
        protected virtual bool LoadDiagramData
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// Emits statements that load the model file into this.Store inside a transaction, assign
        /// the result to the field declared by GenerateTransformCode and optionally validate the
        /// store.
        /// </summary>
        protected override void GeneratePostInitializationCode(string directiveName,
                                                               StringBuilder codeBuffer,
                                                               CodeDomProvider languageProvider,
                                                               IDictionary<string, string> requiresArguments,
                                                               IDictionary<string, string> providesArguments)
        {
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
            {
                string fileName = requiresArguments[requiresFileParameter];

                // A null, empty or nonexistent FileName skips the encoding step.
                if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                {
                    // The reader detects a byte order mark, and Peek forces the first read so that
                    // CurrentEncoding reflects that detection. The host is then told to use that
                    // encoding for the output.
                    using (var reader = new StreamReader(fileName, true)) { reader.Peek(); Host.SetOutputEncoding(reader.CurrentEncoding, false); }
                }

                if (languageProvider != null)
                {
                    // Compile the loading software:
                    // Equivalent C# code:
                    // Transaction <<provides name>>Transaction = null;
                    //
                    // try
                    // {
                    //      SerializationResult serializationResult = new SerializationResult();
                    //      <<provides name>>Transaction = this.Store.TransactionManager.BeginTransaction("Load", true);
                    //
                    //      this.<<provides name>>Value = DataFlowSerializationHelper.Instance.LoadModel(serializationResult, this.Store, <<require name>>, null, null, null);
                    // 
                    //      if (serializationResult.Failed)
                    //      {
                    //          throw new SerializationException(serializationResult);
                    //      }
                    //      <<provides name>>Transaction.Commit();
                    // }
                    // finally
                    // {
                    //      if (<<provides name>>Transaction != null)
                    //      {
                    //          <<provides name>>Transaction.Dispose();
                    //      }
                    // }
                    CodeMethodInvokeExpression loadDiagramMethodExpression = null;
                    // When diagrams are loaded, DataFlowDomainModel.EnableDiagramRules(this.Store)
                    // is emitted so that it runs before the load.
                    if (LoadDiagramData)
                    {
                        loadDiagramMethodExpression =
                            new CodeMethodInvokeExpression(
                                new CodeMethodReferenceExpression(
                                    new CodeTypeReferenceExpression("DataFlowDomainModel"),
                                    "EnableDiagramRules"),
                                new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Store"));
                    }

                    var diagramFileNameStatement = default(CodeVariableDeclarationStatement);
                    var diagramFileNameAssignStatement = default(CodeAssignStatement);
                    
                    // diagramFileName is the model path plus ".diagram", emitted as a runtime
                    // concatenation of two literals. For example, models/a.dataflow becomes
                    // models/a.dataflow.diagram.
                    if (LoadDiagramData)
                    {
                        diagramFileNameStatement = new CodeVariableDeclarationStatement(
                            new CodeTypeReference("System.String"),
                            "diagramFileName");

                        diagramFileNameAssignStatement = new CodeAssignStatement(
                            new CodeVariableReferenceExpression("diagramFileName"),
                            new CodeBinaryOperatorExpression(
                                new CodePrimitiveExpression(requiresArguments[requiresFileParameter]),
                                CodeBinaryOperatorType.Add,
                                new CodePrimitiveExpression(".diagram")));
                    }

                    CodeMethodInvokeExpression initializeDataFlow;
                    // Both branches call through DataFlowSerializationHelper.Instance with
                    // serializationResult, this.Store and the file name literal, each followed by
                    // three null arguments. The diagram variant also passes diagramFileName.
                    if (LoadDiagramData)
                    {
                        initializeDataFlow =
                            new CodeMethodInvokeExpression(
                                new CodeMethodReferenceExpression(
                                    new CodeFieldReferenceExpression(
                                        new CodeTypeReferenceExpression(typeof(DataFlowSerializationHelper)), 
                                            "Instance"),
                                        "LoadModelAndDiagram"),
                                new CodeVariableReferenceExpression("serializationResult"),
                                new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Store"),
                                new CodePrimitiveExpression(requiresArguments[requiresFileParameter]),
                                new CodeVariableReferenceExpression("diagramFileName"),
                                new CodePrimitiveExpression(null),
                                new CodePrimitiveExpression(null),
                                new CodePrimitiveExpression(null));
                    }
                    else
                    {
                        initializeDataFlow =
                            new CodeMethodInvokeExpression(
                                new CodeMethodReferenceExpression(
                                    new CodeFieldReferenceExpression(
                                        new CodeTypeReferenceExpression(typeof(DataFlowSerializationHelper)), 
                                            "Instance"),
                                        "LoadModel"),
                                new CodeVariableReferenceExpression("serializationResult"),
                                new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Store"),
                                new CodePrimitiveExpression(requiresArguments[requiresFileParameter]),
                                new CodePrimitiveExpression(null),
                                new CodePrimitiveExpression(null),
                                new CodePrimitiveExpression(null));
                    }

                    // This must target the same field name that GenerateTransformCode declared, or
                    // the generated template would not compile.
                    CodeAssignStatement setModelField =
                        new CodeAssignStatement(
                            new CodeFieldReferenceExpression(
                                new CodeThisReferenceExpression(),
                                providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) +
                                "Value"), initializeDataFlow);

                    // This list becomes the try block, in this order: create serializationResult,
                    // begin the transaction, load and assign the model, throw on failure, commit.
                    List<CodeStatement> statements = new List<CodeStatement>();

                    // SerializationResult serializationResult
                    CodeVariableDeclarationStatement initializeSerializationResult =
                        new CodeVariableDeclarationStatement(
                            new CodeTypeReference(typeof(SerializationResult)),
                            "serializationResult",
                            new CodeObjectCreateExpression(new CodeTypeReference(typeof(SerializationResult))));
                    statements.Add(initializeSerializationResult);

                    // Transaction <<provides name>>Transaction = null;
                    CodeVariableDeclarationStatement modelTransactionDeclaration =
                        new CodeVariableDeclarationStatement(
                            new CodeTypeReference(typeof(Transaction)),
                            providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) +
                            "Transaction",
                            new CodePrimitiveExpression(null));

                    CodeBinaryOperatorExpression isNotNullExpression =
                        new CodeBinaryOperatorExpression(
                            new CodeVariableReferenceExpression(
                                providesArguments[providesModelParameter].ToLower(
                                    CultureInfo.InvariantCulture) + "Transaction"),
                            CodeBinaryOperatorType.IdentityInequality,
                            new CodePrimitiveExpression(null));

                    // The finally block disposes the transaction only if one was started. Commit
                    // is the last statement in the try, so any exception skips it, and disposing
                    // an uncommitted transaction rolls back the partial load.
                    CodeConditionStatement ifIsNotNull =
                        new CodeConditionStatement(isNotNullExpression,
                                                   new CodeExpressionStatement(
                                                       new CodeMethodInvokeExpression(
                                                           new CodeVariableReferenceExpression(
                                                               providesArguments[providesModelParameter].ToLower(
                                                                   CultureInfo.InvariantCulture) + "Transaction"),
                                                           "Dispose")));

                    // <<provides name>>Transaction = this.Store.TransactionManager.BeginTransaction("Load", true);
                    statements.Add(
                        new CodeAssignStatement(
                            new CodeVariableReferenceExpression(
                                providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) +
                                "Transaction"),
                            new CodeMethodInvokeExpression(
                                new CodePropertyReferenceExpression(
                                    new CodePropertyReferenceExpression(
                                        new CodeThisReferenceExpression(),
                                        "Store"),
                                    "TransactionManager"),
                                "BeginTransaction",
                                new CodePrimitiveExpression("Load"),
                                new CodePrimitiveExpression(true))));
                    // Follows BeginTransaction, so the load runs inside a serializing transaction
                    // named "Load" (the second argument is true).
                    statements.Add(setModelField);
                    // if (serializationResult.Failed)
                    // {
                    //      throw new SerializationException(serializationResult);
                    // }
                    CodePropertyReferenceExpression serializationResultFailed =
                        new CodePropertyReferenceExpression(
                            new CodeVariableReferenceExpression("serializationResult"),
                            "Failed");

                    // A failed load throws SerializationException carrying serializationResult
                    // before Commit is reached.
                    CodeConditionStatement throwException =
                        new CodeConditionStatement(serializationResultFailed,
                                                   new CodeThrowExceptionStatement(
                                                       new CodeObjectCreateExpression(
                                                           new CodeTypeReference(typeof(SerializationException)),
                                                           new CodeVariableReferenceExpression("serializationResult"))));
                    statements.Add(throwException);

                    // Commit the transaction.
                    statements.Add(
                        new CodeExpressionStatement(
                            new CodeMethodInvokeExpression(
                                new CodeVariableReferenceExpression(
                                    providesArguments[providesModelParameter].ToLower(
                                        CultureInfo.InvariantCulture) + "Transaction"),
                                "Commit")));

                    // There are no catch clauses, so an exception from loading propagates out of
                    // the generated initialization code after the finally block has run.
                    CodeTryCatchFinallyStatement tryCatchFinally =
                        new CodeTryCatchFinallyStatement(
                            statements.ToArray(),
                            new CodeCatchClause[0],
                            new CodeStatement[] { ifIsNotNull });

                    // Generate the validation method.
                    // Equivalent to:
                    // ValidateStore("<<Validation>>", errors);
                    string validationClassName = requiresArguments[requiresValidationParameter];
                    CodeMethodInvokeExpression validationMethodInvoke = null;
                    // Only a non-empty Validation argument produces the call. Its text is passed
                    // through as a string literal together with the template's Errors collection.
                    if (!string.IsNullOrEmpty(validationClassName))
                    {
                        validationMethodInvoke =
                            new CodeMethodInvokeExpression(
                                new CodeThisReferenceExpression(),
                                "ValidateStore",
                                new CodePrimitiveExpression(validationClassName),
                                new CodePropertyReferenceExpression(
                                    new CodeThisReferenceExpression(),
                                    "Errors"));
                    }

                    // Construct all the code to output.
                    CodeGeneratorOptions options = new CodeGeneratorOptions();
                    options.BlankLinesBetweenMembers = true;
                    options.IndentString = "    ";
                    options.VerbatimOrder = true;
                    options.BracingStyle = "C";

                    // Output order matters: diagram rules, diagram file name, transaction
                    // variable, the try/finally load, then validation, so validation runs only
                    // after a committed load.
                    using (StringWriter codeWriter = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
                    {
                        if (loadDiagramMethodExpression != null)
                        {
                            languageProvider.GenerateCodeFromStatement(
                                new CodeExpressionStatement(loadDiagramMethodExpression),
                                codeWriter,
                                options);
                        }
                        
                        if (diagramFileNameStatement != null)
                        {
                            languageProvider.GenerateCodeFromStatement(
                                diagramFileNameStatement,
                                codeWriter,
                                options);
                            languageProvider.GenerateCodeFromStatement(
                                diagramFileNameAssignStatement,
                                codeWriter,
                                options);
                        }
                        
                        languageProvider.GenerateCodeFromStatement(
                            modelTransactionDeclaration,
                            codeWriter,
                            options);
                        languageProvider.GenerateCodeFromStatement(
                            tryCatchFinally,
                            codeWriter,
                            options);

                        if (validationMethodInvoke != null)
                        {
                            languageProvider.GenerateCodeFromStatement(
                                new CodeExpressionStatement(validationMethodInvoke),
                                codeWriter,
                                options);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Invoked at the end of InvokeCompiler, just before attempting to compile paramater provided code.
        /// </summary>
        /// <remarks>
        /// Resolves the path of the model file specified in the directive.
        /// </remarks>
        /// <param name="directiveName">The directiveName of the processor directive being compiled.</param>
        /// <param name="requiresArguments">The processor directive requires arguments.</param>
        /// <param name="providesArguments">The processor directive provides arguments.</param>
        protected override void PostProcessArguments(string directiveName,
                                                     IDictionary<string, string> requiresArguments,
                                                     IDictionary<string, string> providesArguments)
        {
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
            {
                // Strips leading '=' characters and surrounding single quotes before the host
                // resolves the path. For example, ='my.dataflow' becomes my.dataflow, which is
                // then resolved.
                requiresArguments[requiresFileParameter] = Host.ResolvePath(requiresArguments[requiresFileParameter].TrimStart('=').Trim('\''));
            }
        }

        public override string[] GetImportsForProcessingRun()
        {
            // The base list may be null, hence the empty fallback. The three namespaces are
            // appended after whatever the base supplies.
            List<string> imports = new List<string>(base.GetImportsForProcessingRun() ?? new string[0]);
            imports.AddRange(
                new string[] { "Microsoft.VisualStudio.Modeling", "System.CodeDom.Compiler", "ValraLix.Flow.DataFlow" });
            return imports.ToArray();
        }

        public override string[] GetReferencesForProcessingRun()
        {
            // Adds this processor's assembly, the assemblies of Diagram and Store, and the text
            // templating modeling assembly by file name, so the generated code can resolve
            // DataFlowModel, Store and the path helper.
            List<string> references = new List<string>(base.GetReferencesForProcessingRun() ?? new string[0]);
            references.AddRange(
                new string[]
                    {
                        GetType().Assembly.Location,
                        typeof(Diagram).Assembly.Location,
                        typeof(Store).Assembly.Location,
                        // Used for ConvertModelRelativePathToTemplateRelativePath from
                        // ModelingTextTransformation.
                        "Microsoft.VisualStudio.TextTemplating.Modeling.10.0.dll",

                    });
            return references.ToArray();
        }
    }

    /// <summary>
    /// Directive processor that additionally provides the name of the loaded model file to the template.
    /// </summary>
    public sealed class DataFlowDirectiveProcessor : DataFlowDirectiveProcessorBase
    {
        /// <summary>
        /// Used both as the requires key that is read and as the provides key that is added, so by
        /// default the generated field is also named FileName.
        /// </summary>
        private const string fileNameParameter = "FileName";

        /// <summary>
        /// After the base members, appends a public string field named by the provided FileName
        /// argument and initialized with the requires FileName value. For example,
        /// FileName="a.dataflow" yields a field FileName holding that value as a literal.
        /// </summary>
        protected override void GenerateTransformCode(string directiveName,
                                                      StringBuilder codeBuffer,
                                                      CodeDomProvider languageProvider,
                                                      IDictionary<string, string> requiresArguments,
                                                      IDictionary<string, string> providesArguments)
        {
            base.GenerateTransformCode(directiveName, codeBuffer, languageProvider, requiresArguments, providesArguments);

            // public string <<provides FileName>> = "<<requires FileName>>";, in the template's language
            CodeMemberField fileNameField = new CodeMemberField(typeof(string), providesArguments[fileNameParameter]);
            fileNameField.Attributes = MemberAttributes.Public;
            fileNameField.InitExpression = new CodePrimitiveExpression(requiresArguments[fileNameParameter]);
            using (StringWriter codeWriter = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
            {
                // Uses default generator options rather than the base's formatting settings;
                // AppendLine then ends the output with a line break.
                languageProvider.GenerateCodeFromMember(fileNameField, codeWriter, new CodeGeneratorOptions());
            }
            codeBuffer.AppendLine();
        }

        protected override void InitializeProvidesDictionary(string directiveName,
                                                             IDictionary<string, string> providesDictionary)
        {
            base.InitializeProvidesDictionary(directiveName, providesDictionary);
            // Registers FileName as a second provided name next to DataFlowModel, with FileName
            // itself as the default.
            providesDictionary.Add(fileNameParameter, fileNameParameter);
        }
    }
}
