/*
 * Handles Visual Studio menu commands that add model files to the first selected project, and a
 * command that lines up a project's .tt templates with its model files. The query-status methods
 * set each command's visibility from the kind of the selected project. The add commands run
 * through AddDsl, which asks for a name and writes an empty model file and its diagram file. For
 * C++ projects it also writes a template that ttContent builds from an embedded resource, then
 * adds the files to the project and opens the model. RepairProject matches template base names
 * against model base names and, after the user confirms, removes unmatched templates and creates
 * missing ones, including main.tt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Diagnostics;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.TextTemplating;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using ValraLix.Flow;
using ValraLix.VsxTools;

namespace ValraLix.Flow.UiSupportPackage
{
    class AddDslItemHandler
    {
        public const int cmdidAddDatastructures = 0x3FE7;
        public const int cmdidAddDataflow = 0x3FF2;
        public const int cmdidAddEmptyDriver = 0x3005;
        public const int cmdidAddDatastructures2 = 0x3FE8;
        public const int cmdidAddDataflow2 = 0x3FF3;
        public const int cmdidAddEmptyDriver2 = 0x3003;
        /// <summary>
        /// The Guid and its string carry the same value and must be kept in step; the const string
        /// can appear where a compile-time constant is required, which a static readonly Guid
        /// cannot.
        /// </summary>
        public static readonly Guid guidAddDsl = new Guid( "E701C545-52D1-4729-BC88-C28629A1AD9D" );
        public const string guidAddDslString = "E701C545-52D1-4729-BC88-C28629A1AD9D";

        public const int cmdidRepairProject = 0x501;
        public const int cmdidRepairProject2 = 0x502;
        public static readonly Guid guidRepairProject = new Guid( "F9526BE1-0EEA-4f61-A773-081AFE5B66D3" );
        public const string guidRepairProjectString = "F9526BE1-0EEA-4f61-A773-081AFE5B66D3";

        /// <summary>
        /// Sets visibility from the first project in the active selection: hidden when nothing is
        /// selected, otherwise shown only when IsLanraDexDslProject is true and, with
        /// onlyCppProjects, IsCppProject as well. Enabled is left as it was.
        /// </summary>
        public static void QueryStatusUserItems( object sender, IServiceProvider serviceProvider, bool onlyCppProjects )
        {
            MenuCommand cmd = sender as MenuCommand;
            Debug.Assert( cmd != null, "sender is not a MenuCommand" );

            var dte = serviceProvider.GetService( typeof( DTE ) ) as DTE;
            Debug.Assert( dte != null, "DTE" );

            // ActiveSolutionProjects returns a plain object; the Array cast gives Length and
            // GetValue without knowing the element type.
            var projects = dte.ActiveSolutionProjects as Array;
            Debug.Assert( projects != null );
            if( projects.Length == 0 )
            {
                cmd.Visible = false;
            }
            else
            {
                // Only the first selected project decides, even when several projects are
                // selected.
                Project project = projects.GetValue( 0 ) as Project;
                Debug.Assert( project != null, "No project selected while using a project add context menu." );
                if( onlyCppProjects )
                    cmd.Visible = project.IsCppProject() && project.IsLanraDexDslProject();
                else
                    cmd.Visible = project.IsLanraDexDslProject();
            }
        }

        /// <summary>
        /// With vendor options off, the command is hidden and disabled outright; otherwise it is
        /// enabled and shown first, and QueryStatusUserItems may then hide it again, so the project
        /// check still applies.
        /// </summary>
        public static void QueryStatusVendorItems( object sender, IServiceProvider serviceProvider, bool showHardwareVenderOptions, bool onlyCppProjects )
        {
            MenuCommand cmd = sender as MenuCommand;
            Debug.Assert( cmd != null, "sender is not a MenuCommand" );

            if( !showHardwareVenderOptions )
                cmd.Enabled = cmd.Visible = false;
            else
            {
                cmd.Enabled = cmd.Visible = true;
                QueryStatusUserItems( cmd, serviceProvider, onlyCppProjects );
            }
        }

        /// <summary>
        /// Each wrapper passes AddDsl a label for dialog text, a file extension, a default base
        /// name and a template builder.
        /// </summary>
        public static void AddDatastructes( IServiceProvider serviceProvider )
        {
            AddDsl( serviceProvider, "datastructures", Const.FileExtensionDatastructures, "Datastructures", DatastructuresTtContent );
        }

        public static void AddDataflow( IServiceProvider serviceProvider )
        {
            AddDsl( serviceProvider, "dataflow", Const.FileExtensionDataFlow, "Dataflow", DataflowTtContent );
        }

        public static void AddEmptyDriver( IServiceProvider serviceProvider )
        {
            // A null builder means no template is written, and AddDsl skips its template clash
            // check.
            AddDsl( serviceProvider, "flow driver", Const.FileExtensionDriverDescription, "Driver", null );
        }

        /// <summary>
        /// Runs the whole add flow for one model kind. Nothing is written if the dialog is
        /// cancelled, if the model file already exists, or if an in-use template would be
        /// overwritten.
        /// </summary>
        private static void AddDsl( IServiceProvider serviceProvider, string FileDescription, string Extension, string DefaultName, Func<Project, string, string> content )
        {
            var dte = serviceProvider.GetService( typeof( DTE ) ) as DTE;
            Debug.Assert( dte != null, "DTE" );

            var projects = dte.ActiveSolutionProjects as Array;
            Debug.Assert( projects != null );
            Debug.Assert( projects.Length >= 1, "No project selected while using a project add context menu." );

            Project project = projects.GetValue( 0 ) as Project;
            Debug.Assert( project != null, "No project selected while using a project add context menu." );

            string projectDir = Path.GetDirectoryName( project.FullName );
            // The {0} receives 1, 2 and so on until no file exists: Dataflow1 becomes Dataflow2
            // when Dataflow1 with the extension is already on disk. Only the base name is then
            // shown in the dialog.
            string suggestion = FindNonExistingFile( Path.Combine( projectDir, DefaultName + "{0}" + Extension ) );
            suggestion = Path.GetFileNameWithoutExtension( suggestion );

            InputBox inputBox = new InputBox(
                "Add " + FileDescription,
                "Please provide a name for the " + FileDescription + ":",
                suggestion );
            if( inputBox.ShowDialog() == DialogResult.OK )
            {
                // Every character outside ASCII letters and digits is dropped, so 'My Flow-2'
                // becomes 'MyFlow2'; the message below warns the user about this.
                string name = Regex.Replace( inputBox.Input, "[^0-9a-zA-Z]", "" );
                string fileName = Path.Combine( projectDir, name );
                string dslFileName = fileName + Extension;
                // The diagram name appends FileExtensionDiagramAddition to the full model file
                // name, extension included.
                string diagramFileName = dslFileName + Const.FileExtensionDiagramAddition;

                // The check runs on the cleaned name, so two different inputs that clean to the
                // same name collide here.
                if( File.Exists( dslFileName ) )
                {
                    MessageBox.Show( "A " + FileDescription + " with the name '" + name + Extension + "' already exists. Please note: Flow may have removed some characters from your input.",
                        "Error adding " + FileDescription, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                    return;
                }

                // A template that main or another model of this base name uses is not overwritten;
                // one that no model uses is rewritten, as Repair Flow project would remove it.
                string existingTtFileName = Path.Combine( Path.Combine( projectDir, "GeneratedCode" ), name ) + ".tt";
                // These are the model kinds whose base name claims a template; driver files are
                // not among them, the same set that RepairProject treats as models.
                string[] modelExtensions = { Const.FileExtensionHardwareDescription, Const.FileExtensionHardwareInfo, Const.FileExtensionDatastructures, Const.FileExtensionDataFlow };
                // Base names are compared case-insensitively, so a project file named sensors with
                // the dataflow extension makes the name Sensors count as in use.
                bool templateInUse = name.Equals( "main", StringComparison.InvariantCultureIgnoreCase ) ||
                    project.FindAllFiles().Select( p => p.FileNames[0] ).Any( f => Path.GetFileNameWithoutExtension( f ).Equals( name, StringComparison.InvariantCultureIgnoreCase ) &&
                        modelExtensions.Any( e => f.EndsWith( e, StringComparison.InvariantCultureIgnoreCase ) ) );
                // The clash check applies only when a template would really be written, which
                // needs a content builder and a C++ project. An existing template that no model
                // uses passes this check and is overwritten below.
                if( content != null && project.IsCppProject() && File.Exists( existingTtFileName ) && templateInUse )
                {
                    MessageBox.Show( "A template with the name '" + name + ".tt' already exists. Please choose another name.",
                        "Error adding " + FileDescription, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                    return;
                }

                //create empty dsl file
                File.Create( dslFileName ).Close();

                //create empty dsl.diagram file
                File.Create( diagramFileName ).Close();

                string ttFileName = null;
                //create .tt file
                if( project.IsCppProject() )
                {
                    if( content != null )
                    {
                        // This is the same path as existingTtFileName, so the clash check and the
                        // write refer to one file.
                        ttFileName = Path.Combine( Path.Combine( projectDir, "GeneratedCode" ), name ) + ".tt";

                        //maybe the directory dont exist
                        if( !Directory.Exists( Path.GetDirectoryName( ttFileName ) ) )
                            Directory.CreateDirectory( Path.GetDirectoryName( ttFileName ) );

                        //write the content to disk
                        StreamWriter vsContent = new StreamWriter( ttFileName );
                        // The builder receives the model's full path; ttContent keeps only its
                        // file name and makes the hardware path relative to its directory.
                        vsContent.Write( content( project, dslFileName ) );
                        vsContent.Close();
                    }
                }

                var dte2 = dte as DTE2;
                Debug.Assert( dte2 != null, "Failed to accquire the DTE2 service" );
                // The expansion state is captured before the files are added and restored right
                // after them.
                var state = dte2.ToolWindows.SolutionExplorer.UIHierarchyItems_CaptureExpandedState();

                //add the generated files to the project
                EnvDTE.ProjectItem item1dtl = project.ProjectItems.AddFromFile( dslFileName );
                EnvDTE.ProjectItem item2dtl = project.ProjectItems.AddFromFile( diagramFileName );
                if( ttFileName != null )
                    project.ProjectItems.AddFromFile( ttFileName );

                dte2.ToolWindows.SolutionExplorer.UIHierarchyItems_RestoreExpandedState( state );
                    
                Window dslWindow = item1dtl.Open( EnvDTE.Constants.vsViewKindPrimary );
                dslWindow.Activate();
            }
        }

        /// <summary>
        /// Walks children depth-first and collapses each expanded node after its own children. If
        /// setting Expanded to false does not take, it selects the node and runs the explorer's
        /// default action instead.
        /// </summary>
        private void Collapse( UIHierarchyItem item, ref UIHierarchy solutionExplorer )
        {
            foreach( EnvDTE.UIHierarchyItem curItem in item.UIHierarchyItems )
            {
                if( curItem.UIHierarchyItems.Count > 0 )
                {
                    Collapse( curItem, ref solutionExplorer );
                    if ( curItem.UIHierarchyItems.Expanded)
                    {
                        curItem.UIHierarchyItems.Expanded = false;
                        if( curItem.UIHierarchyItems.Expanded)
                        {
                            curItem.Select( vsUISelectionType.vsUISelectionTypeSelect );
                            solutionExplorer.DoDefaultAction();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pairs templates with models only by base name, case-insensitively and in any folder, and
        /// treats main.tt as needed in every project. Nothing changes unless the user answers Yes
        /// to the summary.
        /// </summary>
        public static void RepairProject( IServiceProvider serviceProvider )
        {
            var dte = serviceProvider.GetService( typeof( DTE ) ) as DTE;
            Debug.Assert( dte != null, "DTE" );

            var projects = dte.ActiveSolutionProjects as Array;
            Debug.Assert( projects != null );
            Debug.Assert( projects.Length >= 1, "No project selected while using a project add context menu." );

            Project project = projects.GetValue( 0 ) as Project;
            Debug.Assert( project != null, "No project selected while using a project add context menu." );

            string projectRoot = Path.GetDirectoryName( project.FullName );

            var files = project.FindAllFiles();
            // filenames, dslFiles and ttFiles are deferred LINQ queries over files, and each
            // enumeration below evaluates them again.
            var filenames = files.Select( p => p.FileNames[0] );
            var dslFiles = filenames.Where( s => s.EndsWith( Const.FileExtensionHardwareDescription, StringComparison.InvariantCultureIgnoreCase ) ||
                s.EndsWith( Const.FileExtensionHardwareInfo, StringComparison.InvariantCultureIgnoreCase ) ||
                s.EndsWith( Const.FileExtensionDatastructures, StringComparison.InvariantCultureIgnoreCase ) ||
                s.EndsWith( Const.FileExtensionDataFlow, StringComparison.InvariantCultureIgnoreCase ) );
            var ttFiles = filenames.Where( s => s.EndsWith( ".tt", StringComparison.InvariantCultureIgnoreCase ) );

            List<string> unwantedTtFiles = new List<string>();
            bool mainTtFound = false;
            // A template named main is only noted. Any other template whose base name matches no
            // model is marked for removal; for example, Old.tt is removed when there is no Old
            // model.
            foreach( var tt in ttFiles )
            {
                string ttName = Path.GetFileNameWithoutExtension( tt );
                if( ttName.Equals( "main", StringComparison.InvariantCultureIgnoreCase ) )
                    mainTtFound = true;
                else
                {
                    string dsl = dslFiles.FirstOrDefault( s => Path.GetFileNameWithoutExtension( s ).Equals( ttName, StringComparison.InvariantCultureIgnoreCase ) );
                    if( dsl == null )
                        unwantedTtFiles.Add( tt );
                }
            }

            List<string> neededTtFiles = new List<string>();
            // The model path, not a template name, is stored, because its extension later chooses
            // which template to build.
            foreach( var dslFile in dslFiles )
            {
                string dslName = Path.GetFileNameWithoutExtension( dslFile );
                string tt = ttFiles.FirstOrDefault( s => Path.GetFileNameWithoutExtension( s ).Equals( dslName, StringComparison.InvariantCultureIgnoreCase ) );
                if( tt == null )
                    neededTtFiles.Add( dslFile );
            }

            // With nothing to remove, nothing to create and main.tt present, only an information
            // box is shown.
            if( unwantedTtFiles.Count == 0 && neededTtFiles.Count == 0 && mainTtFound )
                MessageBox.Show( "Everything is fine with this Flow project.\n(All dsl files have corresponding tt files.)", "Repair Flow Project", MessageBoxButtons.OK, MessageBoxIcon.Information );
            else
            {
                StringBuilder message = new StringBuilder();

                if( unwantedTtFiles.Count > 0 )
                {
                    message.AppendLine( "The following templates will be deleted since no corresponding dsl existes:" );
                    foreach( var unwantedTtFile in unwantedTtFiles )
                    {
                        message.AppendLine( " - " + Path.GetFileName( unwantedTtFile ) );
                    }
                    message.AppendLine();
                }

                if( neededTtFiles.Count > 0 || !mainTtFound )
                {
                    message.AppendLine( "The following templates will be created:" );
                    foreach( var neededTtFile in neededTtFiles )
                    {
                        message.AppendLine( " - " + Path.GetFileName( neededTtFile ) );
                    }
                    if( !mainTtFound )
                        message.AppendLine( " - main.tt" );
                    message.AppendLine();
                }

                message.AppendLine( "Continue?" );

                // Answering No leaves the project unchanged; Yes is the default button.
                if( MessageBox.Show( message.ToString(), "Repair Flow project", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 ) == DialogResult.No )
                    return;

                foreach( var remove in unwantedTtFiles )
                {
                    // The file list is fetched again for each removal and matched by exact path; a
                    // template with no matching entry is skipped.
                    var projectFiles = project.FindAllFiles();
                    var fileToRemove = projectFiles.FirstOrDefault( p => p.FileNames[0] == remove );
                    if( fileToRemove != null )
                        fileToRemove.Remove();
                }

                if( !mainTtFound )
                    neededTtFiles.Add( "main.main" );

                foreach( string neededTtFile in neededTtFiles )
                {
                    string dslName = Path.GetFileNameWithoutExtension( neededTtFile );
                    string content = null;
                    string ext = Path.GetExtension( neededTtFile );
                    // The extension chooses the resource. Dataflow and datastructures templates
                    // get the model path, both hardware kinds and main get the project path, and
                    // any other extension leaves content null so nothing is written.
                    if( ext.Equals( Const.FileExtensionDataFlow, StringComparison.InvariantCultureIgnoreCase ) )
                        content = DataflowTtContent( project, neededTtFile );
                    else if( ext.Equals( Const.FileExtensionDatastructures, StringComparison.InvariantCultureIgnoreCase ) )
                        content = DatastructuresTtContent( project, neededTtFile );
                    else if( ext.Equals( Const.FileExtensionHardwareInfo, StringComparison.InvariantCultureIgnoreCase ) ||
                        ext.Equals( Const.FileExtensionHardwareDescription, StringComparison.InvariantCultureIgnoreCase ) )
                        content = HardwaredescriptionTtContent( project );
                    else if( ext == ".main" )
                        content = MainTtContent( project );

                    if( content != null )
                    {
                        // Templates go to the GeneratedCode folder under the project directory,
                        // the same place AddDsl writes them.
                        string ttFileName = Path.Combine( Path.Combine( projectRoot, "GeneratedCode" ), dslName ) + ".tt";

                        //maybe the directory dont exist
                        if( !Directory.Exists( Path.GetDirectoryName( ttFileName ) ) )
                            Directory.CreateDirectory( Path.GetDirectoryName( ttFileName ) );

                        //write the content to disk
                        StreamWriter sw = new StreamWriter( ttFileName );
                        sw.Write( content );
                        sw.Close();

                        //tell visual studio to include it in our project
                        project.ProjectItems.AddFromFile( ttFileName );
                    }
                }
            }
        }

        /// <summary>
        /// Each builder picks an embedded template. The hardware and main builders pass the project
        /// file path, so their relative hardware path is measured from the project directory.
        /// </summary>
        private static string DataflowTtContent( Project project, string dslFileName )
        {
            return ttContent( project, Properties.Resources.Dataflow, dslFileName );
        }

        private static string DatastructuresTtContent( Project project, string dslFileName )
        {
            return ttContent( project, Properties.Resources.Datastruct, dslFileName );
        }

        private static string HardwaredescriptionTtContent( Project project )
        {
            return ttContent( project, Properties.Resources.Hardware, project.FullName );
        }

        private static string MainTtContent( Project project )
        {
            return ttContent( project, Properties.Resources.Main, project.FullName );
        }

        /// <summary>
        /// Decodes the template bytes with StreamReader's default encoding detection and fills four
        /// placeholders. The datastruct and dataflow markers both get the model's file name,
        /// hardware gets the hardware model path relative to the model's directory, and project
        /// gets the project file name. Replace leaves a template unchanged where a placeholder is
        /// absent.
        /// </summary>
        private static string ttContent( Project project, byte[] template, string dslFileName )
        {
            string hardwareInfoFileName = GetHardwareInfoFileName( project );
            hardwareInfoFileName = PathUtil.RelativePathTo( Path.GetDirectoryName( dslFileName ), hardwareInfoFileName );
            dslFileName = Path.GetFileName( dslFileName );

            StreamReader tt = new StreamReader( new MemoryStream( template ) );
            string content = tt.ReadToEnd();
            tt.Close();
            content = content.Replace( "{{{datastruct}}}", dslFileName );
            content = content.Replace( "{{{dataflow}}}", dslFileName );
            content = content.Replace( "{{{hardware}}}", hardwareInfoFileName );
            content = content.Replace( "{{{project}}}", Path.GetFileName( project.FileName ) );

            return content;
        }

        /// <summary>
        /// Prefers the first hardware-info file and falls back to the first hardware-description
        /// file. When neither exists it returns the literal ERROR_NO_HARDWAREINFO, which then ends
        /// up in the generated template.
        /// </summary>
        private static string GetHardwareInfoFileName( Project project )
        {
            var files = project.FindAllFiles();
            var hardware = files.FirstOrDefault( x => x.FileNames[0].EndsWith( Const.FileExtensionHardwareInfo, StringComparison.InvariantCultureIgnoreCase ) );
            if( hardware == null )
                hardware = files.FirstOrDefault( x => x.FileNames[0].EndsWith( Const.FileExtensionHardwareDescription, StringComparison.InvariantCultureIgnoreCase ) );
            return hardware != null ? hardware.FileNames[0] : "ERROR_NO_HARDWAREINFO";
        }

        /// <summary>
        /// Formats the template with 1, 2, 3 and so on and returns the first result not on disk.
        /// Because counting starts at 1, the suggestion is Driver1 rather than plain Driver.
        /// </summary>
        static string FindNonExistingFile( string template )
        {
            int i = 1;
            string file;
            do
            {
                file = string.Format( template, i++ );
            }
            while( File.Exists( file ) );

            return file;
        }
    }
}
