using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;
using System.ComponentModel.Design;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextTemplating.VSHost;
using ValraLix.VsxTools;
using Microsoft.Win32;

namespace ValraLix.Flow.UiSupportPackage
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class FlowHardwarePlatformSetup {
        
        private string iconField;
        
        private string descriptionField;
        
        private string fullNameField;
        
        private string guidField;
        
        private string setupNameField;
        
        private string shortNameField;
        
        private string urlField;
        
        private string vendorNameField;

        private string driverPackageFileName;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DriverPackageFileName {
            get {
                return this.driverPackageFileName;
            }
            set {
                this.driverPackageFileName = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FullName {
            get {
                return this.fullNameField;
            }
            set {
                this.fullNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SetupName {
            get {
                return this.setupNameField;
            }
            set {
                this.setupNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShortName {
            get {
                return this.shortNameField;
            }
            set {
                this.shortNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Icon {
            get {
                return this.iconField;
            }
            set {
                this.iconField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string Url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VendorName {
            get {
                return this.vendorNameField;
            }
            set {
                this.vendorNameField = value;
            }
        }
    }

    internal class CreateFlowPlatformSetupHandler
    {
        public const int cmdidCreatePlatformSetup = 0x100;
        public const int cmdidCreatePlatformSetup2 = 0x105;
        public static readonly Guid guidCreatePlatformSetup = new Guid("58EEA246-6759-4939-AE0E-E6BF52070997");
        public const string guidCreatePlatformSetupString = "58EEA246-6759-4939-AE0E-E6BF52070997";

        public static void QueryStatus(object sender, IServiceProvider serviceProvider)
        {
            var menuItem = sender as MenuCommand;
            Debug.Assert(menuItem != null, "sender is not a MenuCommand");

            var serviceDte = serviceProvider.GetService(typeof(DTE)) as DTE;
            Debug.Assert(serviceDte != null, "DTE");

            var activeSolutionProjects = serviceDte.ActiveSolutionProjects as object[];
            Debug.Assert(activeSolutionProjects != null);

            if (activeSolutionProjects.Length != 1)
            {
                menuItem.Visible = false;
                return;
            }

            var hardwarePlatformProject = activeSolutionProjects[0] as Project;
            Debug.Assert(hardwarePlatformProject != null, "No project selected while using a project add context menu.");


            menuItem.Visible = hardwarePlatformProject.IsLanraDexDslHardwarePlatformProject();
        }

        public static void Invoke(IServiceProvider serviceProvider)
        {
            var dte = serviceProvider.GetService(typeof(DTE)) as DTE;
            Debug.Assert(dte != null, "DTE");

            var activeSolutionProjects = dte.ActiveSolutionProjects as object[];
            Debug.Assert(activeSolutionProjects != null);

            if (activeSolutionProjects.Length != 1)
                return;

            var hardwarePlatformProject = activeSolutionProjects[0] as Project;
            var projectFile = hardwarePlatformProject.FullName;
            var projectFolder = new DirectoryInfo(Path.GetDirectoryName(projectFile));
            var setupXml = projectFolder.GetFiles("setup.xml").FirstOrDefault();

            FlowHardwarePlatformSetup setupSettings;
            if (setupXml == null)
                setupSettings = CreateEmptySettings(hardwarePlatformProject);
            else
            {
                try
                {
                    using (var textReader = new XmlTextReader(setupXml.FullName))
                    {
                        textReader.XmlResolver = null;
                        var serializer = new XmlSerializer(typeof(FlowHardwarePlatformSetup));
                        setupSettings = (FlowHardwarePlatformSetup)serializer.Deserialize(textReader);
                        textReader.Close();
                    }
                }
                catch
                {
                    setupSettings = CreateEmptySettings(hardwarePlatformProject);
                }
            }

            var dlg = new FlowSetupDialog(setupSettings, projectFolder.FullName);
            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            setupSettings.Guid = Guid.NewGuid().ToString();
            var setupFileNameXml = Path.Combine(projectFolder.FullName, "setup.xml");
            var writer = new XmlTextWriter(setupFileNameXml, System.Text.Encoding.UTF8);
            var serializerW = new XmlSerializer(typeof(FlowHardwarePlatformSetup));
            serializerW.Serialize(writer, setupSettings);
            writer.Close();

            var serviceRdt = serviceProvider.GetService(typeof(IVsRunningDocumentTable)) as IVsRunningDocumentTable;
            Debug.Assert(serviceRdt != null, "IVsRunningDocumentTable");

            serviceRdt.SaveAllDocumentsFromProject(hardwarePlatformProject, true);

            string templateText = Properties.Resources.SetupNsiTt;
            var processedTemplateText = string.Format(templateText, projectFile, setupFileNameXml);
            var serviceTextTransformation = serviceProvider.GetService(typeof(STextTemplating)) as ITextTemplating;
            Debug.Assert(serviceTextTransformation != null, "ITextTemplating");

            var cb = new TextTemplatingCallback();
            var setupNsiFileContent = serviceTextTransformation.ProcessTemplate(projectFile + ".tt", processedTemplateText, cb, null);

            var setupNsiFile = Path.ChangeExtension(setupFileNameXml, cb.FileExtension);
            var sw = new StreamWriter(setupNsiFile, false, System.Text.Encoding.Default);
            sw.Write(setupNsiFileContent);
            sw.Close();

            string makensisExe = GetNsisPath();
            if (makensisExe == "")
            {
                MessageBox.Show(
                    "NSIS (Nullsoft Scriptable Install System) cannot be found. Please install it from http://nsis.sourceforge.net to create a Flow Platform Setup.",
                    "NSIS not found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
                System.Diagnostics.Process.Start(makensisExe, "\"" + setupNsiFile + "\"");
        }

        internal static string GetNsisPath()
        {
            string makensisExe;
            try
            {
                var keySW = Registry.LocalMachine.OpenSubKey("Software");
                var keyNSIS = keySW.OpenSubKey("NSIS");
                var makensisPath = keyNSIS.GetValue("", "") as string;
                keyNSIS.Close();
                keySW.Close();
                makensisExe = Path.Combine(makensisPath, "makensisw.exe");
                if (File.Exists(makensisExe))
                    return makensisExe;
                return "";
            }
            catch
            {
                return "";
            }
        }

        private static FlowHardwarePlatformSetup CreateEmptySettings(Project project)
        {
            return new FlowHardwarePlatformSetup()
                       {
                           ShortName = project.Name,
                           FullName = project.Name,
                           SetupName = project.Name + "Setup.exe",
                           Guid = System.Guid.NewGuid().ToString()
                       };
        }
    }
}
