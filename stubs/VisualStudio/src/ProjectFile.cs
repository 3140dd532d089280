// Stand-in for Visual Studio (host program): the project file of the one project the stand-in opens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Flow.VisualStudioStandIn
{
    /// <summary>
    /// The project file: a small XML file (extension .flowproj) in the project folder that names the
    /// project's kind, its globals and its items (paths relative to the folder):
    /// <code>
    /// &lt;Project Kind="{8BC9CEB8-8B4A-11D0-8D11-00A0C91BC942}"&gt;
    ///   &lt;Global Name="LanraDexDsl" Value="1" /&gt;
    ///   &lt;Item Include="Hardware.hardwareinfo" /&gt;
    /// &lt;/Project&gt;
    /// </code>
    /// The project's name is the file name without extension.
    /// </summary>
    public class ProjectFile
    {
        public const string Extension = ".flowproj";
        /// <summary>Kind of a C++ project, the kind of a Flow project.</summary>
        public const string CppProjectKind = "{8BC9CEB8-8B4A-11D0-8D11-00A0C91BC942}";
        public const string CSharpProjectKind = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";

        public string Path { get; set; }
        public string Kind { get; set; }
        /// <summary>Globals in the order they were read or added.</summary>
        public List<KeyValuePair<string, string>> Globals { get; private set; }
        /// <summary>Item paths relative to the project folder, with '/' as separator.</summary>
        public List<string> Items { get; private set; }

        public ProjectFile(string path)
        {
            Path = System.IO.Path.GetFullPath(path);
            Kind = CppProjectKind;
            Globals = new List<KeyValuePair<string, string>>();
            Items = new List<string>();
        }

        public string Folder { get { return System.IO.Path.GetDirectoryName(Path); } }

        /// <summary>Finds the one project file in the folder; none or several is an error.</summary>
        public static string Find(string folder)
        {
            var files = Directory.GetFiles(folder, "*" + Extension);
            if (files.Length != 1)
                throw new InvalidOperationException(string.Format("'{0}' holds {1} project files ({2}); one is needed.", folder, files.Length, Extension));
            return files[0];
        }

        public static ProjectFile Load(string path)
        {
            var file = new ProjectFile(path);
            var root = XDocument.Load(file.Path).Root;
            if (root == null || root.Name.LocalName != "Project")
                throw new InvalidDataException("Not a project file: " + path);
            file.Kind = (string)root.Attribute("Kind") ?? CppProjectKind;
            foreach (var g in root.Elements("Global"))
                file.Globals.Add(new KeyValuePair<string, string>((string)g.Attribute("Name"), (string)g.Attribute("Value") ?? ""));
            foreach (var i in root.Elements("Item"))
                file.Items.Add(Normalize((string)i.Attribute("Include")));
            return file;
        }

        public void Save()
        {
            var root = new XElement("Project", new XAttribute("Kind", Kind));
            foreach (var g in Globals)
                root.Add(new XElement("Global", new XAttribute("Name", g.Key), new XAttribute("Value", g.Value ?? "")));
            foreach (var i in Items)
                root.Add(new XElement("Item", new XAttribute("Include", i)));
            new XDocument(root).Save(Path);
        }

        /// <summary>Writes a new project file into a folder; items are paths relative to it.</summary>
        public static ProjectFile Create(string folder, string name, string kind, IDictionary<string, string> globals, IEnumerable<string> items)
        {
            var file = new ProjectFile(System.IO.Path.Combine(folder, name + Extension));
            file.Kind = kind ?? CppProjectKind;
            if (globals != null)
                file.Globals.AddRange(globals);
            if (items != null)
                file.Items.AddRange(items.Select(Normalize));
            file.Save();
            return file;
        }

        public static string Normalize(string relativePath)
        {
            return relativePath.Replace('\\', '/').TrimStart('/');
        }
    }
}
