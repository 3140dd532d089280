// Stand-in for the Visual Studio T4 service: ITextTemplating handing the work to the
// Mono.TextTemplating engine, with directive processors registered by name.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextTemplating.VSHost;
using Mono.TextTemplating;

namespace Flow.VisualStudioStandIn
{
    public class TextTemplatingService : ITextTemplating, STextTemplating
    {
        private readonly Dictionary<string, Type> processors = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> referencePaths = new List<string>();
        private bool inSession;
        private bool sessionHadErrors;

        public TextTemplatingService()
        {
            Errors = new List<CompilerError>();
        }

        /// <summary>The errors and warnings of the transformations since the last error session began.</summary>
        public List<CompilerError> Errors { get; private set; }

        /// <summary>Registers a directive processor under the name templates give in processor="...".</summary>
        public void RegisterDirectiveProcessor(string name, Type processorType)
        {
            processors[name] = processorType;
        }

        /// <summary>Adds a folder where assembly references of templates are looked up.</summary>
        public void AddReferencePath(string folder)
        {
            if (!referencePaths.Contains(folder))
                referencePaths.Add(folder);
        }

        public void BeginErrorSession()
        {
            inSession = true;
            sessionHadErrors = false;
            Errors.Clear();
        }

        public bool EndErrorSession()
        {
            inSession = false;
            return sessionHadErrors;
        }

        public string ProcessTemplate(string inputFile, string content, ITextTemplatingCallback callback = null, IVsHierarchy hierarchy = null)
        {
            if (!inSession)
                Errors.Clear();

            var generator = new Generator(processors);
            generator.ReferencePaths.AddRange(referencePaths);
            string templateFolder = Path.GetDirectoryName(Path.GetFullPath(inputFile));
            if (!generator.IncludePaths.Contains(templateFolder))
                generator.IncludePaths.Add(templateFolder);

            string outputFile = inputFile;
            string output;
            generator.ProcessTemplate(inputFile, content, ref outputFile, out output);

            if (callback != null)
            {
                // The output directive decides the extension and, when it names one, the encoding.
                var outputDirective = generator.ParseTemplate(inputFile, content).Directives.FirstOrDefault(d => string.Equals(d.Name, "output", StringComparison.OrdinalIgnoreCase));
                string extension, encodingName;
                if (outputDirective != null && outputDirective.Attributes.TryGetValue("extension", out extension))
                    callback.SetFileExtension(extension.StartsWith(".") ? extension : "." + extension);
                if (outputDirective != null && outputDirective.Attributes.TryGetValue("encoding", out encodingName))
                    callback.SetOutputEncoding(EncodingOf(encodingName), true);
            }

            foreach (CompilerError error in generator.Errors)
            {
                // Compiler errors name the engine's temporary copy; they belong to the template.
                if (string.IsNullOrEmpty(error.FileName) || !File.Exists(error.FileName))
                    error.FileName = inputFile;
                Errors.Add(error);
                if (!error.IsWarning) sessionHadErrors = true;
                if (callback != null)
                    callback.ErrorCallback(error.IsWarning, error.ErrorText, error.Line, error.Column);
            }
            return output ?? "";
        }

        private static Encoding EncodingOf(string name)
        {
            int codePage;
            if (int.TryParse(name, out codePage)) return Encoding.GetEncoding(codePage);
            return Encoding.GetEncoding(name);
        }

        /// <summary>The engine's host for one transformation: it knows the registered processors.</summary>
        private class Generator : TemplateGenerator
        {
            private readonly Dictionary<string, Type> processors;

            public Generator(Dictionary<string, Type> processors)
            {
                this.processors = processors;
            }

            protected override Type ResolveDirectiveProcessor(string processorName)
            {
                Type type;
                if (processors.TryGetValue(processorName, out type))
                    return type;
                return base.ResolveDirectiveProcessor(processorName);
            }
        }
    }
}
