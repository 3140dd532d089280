// Stand-in for the Modeling SDK (DSL Tools runtime): shell, the schema resolver. It finds the XML schema
// files (*.xsd) of a target namespace in the folders of the program and of the loaded assemblies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	public class ModelingSchemaResolver : ISchemaResolver
	{
		private readonly IServiceProvider serviceProvider;
		private Dictionary<string, List<string>> schemas;

		public ModelingSchemaResolver(IServiceProvider serviceProvider)
		{
			this.serviceProvider = serviceProvider;
		}

		public IServiceProvider ServiceProvider { get { return serviceProvider; } }

		/// <summary>The schema files whose target namespace is the given one.</summary>
		public IList<string> ResolveSchema(string targetNamespace)
		{
			if (schemas == null) schemas = FindSchemas();
			List<string> files;
			return schemas.TryGetValue(targetNamespace ?? string.Empty, out files) ? files.ToList() : new List<string>();
		}

		private static Dictionary<string, List<string>> FindSchemas()
		{
			var result = new Dictionary<string, List<string>>();
			var folders = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			if (!string.IsNullOrEmpty(AppDomain.CurrentDomain.BaseDirectory)) folders.Add(AppDomain.CurrentDomain.BaseDirectory);
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.IsDynamic) continue;
				string location;
				try { location = assembly.Location; }
				catch (NotSupportedException) { continue; }
				if (string.IsNullOrEmpty(location)) continue;
				string folder = Path.GetDirectoryName(location);
				if (!string.IsNullOrEmpty(folder)) folders.Add(folder);
			}
			foreach (var folder in folders)
			{
				if (!Directory.Exists(folder)) continue;
				foreach (var file in Directory.GetFiles(folder, "*.xsd"))
				{
					string ns = TargetNamespaceOf(file);
					if (ns == null) continue;
					List<string> list;
					if (!result.TryGetValue(ns, out list)) result[ns] = list = new List<string>();
					if (!list.Contains(file, StringComparer.OrdinalIgnoreCase)) list.Add(file);
				}
			}
			return result;
		}

		private static string TargetNamespaceOf(string file)
		{
			try
			{
				using (var reader = XmlReader.Create(file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
				{
					if (reader.MoveToContent() != XmlNodeType.Element || reader.LocalName != "schema") return null;
					return reader.GetAttribute("targetNamespace") ?? string.Empty;
				}
			}
			catch (XmlException)
			{
				return null;
			}
			catch (IOException)
			{
				return null;
			}
		}
	}
}
