// Stand-in for the Modeling SDK's ModelingTextTransformation: the base class of text templates whose
// directive processors load models into one store.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;

namespace Microsoft.VisualStudio.TextTemplating.VSHost
{
    /// <summary>
    /// The directive processors add their domain models before Initialize and load their files into
    /// <see cref="Store"/> after it; every model of one template shares the store.
    /// </summary>
    public abstract class ModelingTextTransformation : TextTransformation
    {
        private readonly List<Type> domainModels = new List<Type>();
        private Store store;

        /// <summary>The store, made with the domain models added so far when first asked for.</summary>
        protected Store Store
        {
            get
            {
                if (store == null)
                    store = new Store(domainModels.ToArray());
                return store;
            }
        }

        protected void AddDomainModel(Type domainModelType)
        {
            if (domainModelType == null) throw new ArgumentNullException("domainModelType");
            if (store != null) throw new InvalidOperationException("Domain models must be added before the store is used.");
            if (!domainModels.Contains(domainModelType))
                domainModels.Add(domainModelType);
        }

        /// <summary>
        /// Validates the whole store for the categories named in <paramref name="categories"/>
        /// ("open", "load", "save", "menu", separated by '|', ',' or ';'; any other name is a custom
        /// category) and reports each message as a template error or warning.
        /// </summary>
        protected void ValidateStore(string categories, CompilerErrorCollection errors)
        {
            if (errors == null) throw new ArgumentNullException("errors");
            var standard = ValidationCategories.None;
            var custom = new List<string>();
            foreach (var name in (categories ?? "").Split('|', ',', ';').Select(n => n.Trim()).Where(n => n.Length > 0))
            {
                ValidationCategories category;
                if (Enum.TryParse(name, true, out category) && category != ValidationCategories.Custom)
                    standard |= category;
                else
                    custom.Add(name);
            }

            var controller = new ValidationController();
            var elements = Store.ElementDirectory.AllElements.ToList();
            if (standard != ValidationCategories.None)
                controller.Validate(elements, standard);
            if (custom.Count > 0)
                controller.ValidateCustom(elements, custom.ToArray());
            foreach (var message in controller.ValidationMessages)
            {
                var error = new CompilerError(message.File, message.Line, message.Column, message.Code, message.Description);
                error.IsWarning = message.Type != ViolationType.Error;
                errors.Add(error);
            }
        }

        /// <summary>
        /// Turns <paramref name="path"/>, relative to the model file, into a path relative to the
        /// template file.
        /// </summary>
        public static string ConvertModelRelativePathToTemplateRelativePath(string modelPath, string templatePath, string path)
        {
            string modelFolder = Path.GetDirectoryName(Path.GetFullPath(modelPath));
            string target = Path.GetFullPath(Path.Combine(modelFolder, path));
            string templateFolder = Path.GetDirectoryName(Path.GetFullPath(templatePath));
            var from = new Uri(templateFolder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
            string relative = Uri.UnescapeDataString(from.MakeRelativeUri(new Uri(target)).ToString());
            return relative.Replace('/', Path.DirectorySeparatorChar);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && store != null)
            {
                store.Dispose();
                store = null;
            }
            base.Dispose(disposing);
        }
    }
}
