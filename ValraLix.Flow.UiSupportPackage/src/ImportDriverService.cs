/*
 * Finds driver packages (.flowdrv zip archives) under the Platforms folder of the Flow
 * installation, whose directory is read from the registry, and copies a chosen package's contents
 * into the selected Visual Studio project. GetAvaiableDriverInfos pairs each package path with the
 * location of its single info or description entry, extracted to the temp folder.
 * GetUsersSelection shows the valid entries in a dialog and extracts that entry on demand if it is
 * still missing. ImportDriverToProject then unpacks the remaining entries into a Drivers folder
 * beside the project file and adds them as project items. Both path-returning helpers signal
 * failure with an empty string, and IsInsideFolder checks every extraction target.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.UiSupportPackage.ImportDriver;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Zip;
using System.IO;
using ValraLix.Flow;
using EnvDTE;
using EnvDTE80;
using System.Windows.Forms;
using ValraLix.VsxTools;
using System.Diagnostics;
using System.Linq;
using Microsoft.Win32;

namespace ValraLix.Flow.UiSupportPackage
{
    class ImportDriverService : SImportDriverService, IImportDriverService
    {
        /// <summary>
        /// Used only to get the DTE automation object during an import; the package passes itself
        /// here when it creates this service.
        /// </summary>
        readonly IServiceProvider serviceProvider;

        #region constructors

        public ImportDriverService(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        #endregion

        #region private helpers

        /// <summary>
        /// Extracts a package's single info entry into the temp folder and returns the full path of
        /// the extracted file, or "" when no single entry can be chosen.
        /// </summary>
        private string GetDriverInfoFromDriverPackage(string flowdrv_location)
        {
            ZipFileDecompressor zfd = new ZipFileDecompressor(flowdrv_location, false);

            // Entries with the driver info extension come first; directories are excluded, so a
            // folder whose name ends with that suffix is never picked.
            var selectedEntries = (from ZipEntry e in zfd.ZipFileEntries
                                   where !e.IsADirectory &&
                                         e.FileName.EndsWith(Const.FileExtensionDriverInfo, StringComparison.InvariantCultureIgnoreCase)
                                   select e);
            // The description extension is tried only when there is no info entry at all. A
            // package with two info entries and one description entry still fails below: the
            // fallback is skipped and the count is 2.
            if (selectedEntries.Count() == 0)
                selectedEntries = (from ZipEntry e in zfd.ZipFileEntries
                                   where !e.IsADirectory &&
                                         e.FileName.EndsWith(Const.FileExtensionDriverDescription, StringComparison.InvariantCultureIgnoreCase)
                                   select e);

            // Exactly one candidate is required, and its extraction path must stay below the temp
            // folder; otherwise the archive is closed and "" tells the caller to drop this
            // package.
            if (selectedEntries.Count() != 1 ||
                !IsInsideFolder(Path.GetTempPath(), selectedEntries.First().FileName))
            {
                zfd.Close();
                return "";
            }


            // The entry is extracted at its path inside the package, below the temp folder.
            String destinationDriverInfoName = Path.Combine(Path.GetTempPath(),
                                                            selectedEntries.First().FileName
                                                            );
            zfd.UncompressZipEntry(selectedEntries.First(), Path.GetTempPath(), true);

            zfd.Close();
            return destinationDriverInfoName;
        }

        /// <summary>
        /// Resolves both paths to absolute form and tests prefix containment, ignoring case. The
        /// base gets a trailing separator first, so with base C:\Temp an entry that resolves to
        /// C:\Temp2\a.txt fails, a.txt resolving to C:\Temp\a.txt passes, and ..\a.txt resolving to
        /// C:\a.txt fails.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string entryName)
        {
            string basePath = Path.GetFullPath(baseFolder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(baseFolder, entryName));
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        #endregion



        /// <summary>
        /// Scans all flowdrv files in Flows Platform directory and returns
        /// a list with driver informations.
        /// </summary>
        /// <returns></returns>
        public List<IDriverInformation> GetAvaiableDriverInfos()
        {
            // A package is added only when its info entry was extracted. The list can therefore be
            // empty, but it never holds an item without an info file location.
            List<IDriverInformation> availableDrivers = new List<IDriverInformation>();

            // get flow installation path
            String installationPath = GetFlowInstallationPath();
            Debug.Assert(!String.IsNullOrEmpty(installationPath), "ImportDriverService GetFlowInstallationPath failed");
            // append platform path
            String driverPath = Path.Combine(installationPath, "Platforms");
            Debug.Assert(Directory.Exists(driverPath), "ImportDriverService 'Platforms' path missing");

            // The search goes through every nested folder below Platforms, not only its top level.
            String[] flowdrvFiles = Directory.GetFiles(driverPath, "*.flowdrv",
                                                       SearchOption.AllDirectories);

            // enumerate all flowdrv files
            foreach (string flowdrv_location in flowdrvFiles)
            {
                // Each package is opened and its info entry extracted during the scan, so the scan
                // reads each archive once.
                string destinationDriverPackagePath = GetDriverInfoFromDriverPackage(flowdrv_location);

                if(!String.IsNullOrEmpty(destinationDriverPackagePath))
                {
                    DriverInformation di = new DriverInformation();
                    di.DriverInfoFileLocation = destinationDriverPackagePath;
                    di.DriverPackageFileLocation = flowdrv_location;
                    availableDrivers.Add(di);
                }
            }
            
            return availableDrivers;
        }



        /// <summary>
        /// Does nothing unless exactly one item is selected in Solution Explorer and that item is a
        /// Project.
        /// </summary>
        public void ImportDriverToProject(IDriverInformation driverInformation)
        {
            // get the solution explorer
            DTE dte = serviceProvider.GetService(typeof(DTE)) as DTE;

            // get selected project
            object[] selectedProjects = dte.ActiveSolutionProjects as object[];
            if (selectedProjects.Count() != 1) return;
            Project selectedProject = selectedProjects[0] as Project;
            if (selectedProject == null) return;

            // create "Drivers" folder if not already part of the project

            String driversFolder = Path.Combine(Path.GetDirectoryName(selectedProject.FullName),
                "Drivers");
            // Drivers is created next to the project file on disk. Only the files moved into it
            // become project items, not the folder itself.
            if( !Directory.Exists(driversFolder))
                Directory.CreateDirectory(driversFolder);


            // unzip 
            ZipFileDecompressor zfd = new ZipFileDecompressor(driverInformation.DriverPackageFileLocation, false);

            // Info, description and diagram addition entries stay out of the project; every other
            // file entry is imported.
            var files = from ZipEntry e in zfd.ZipFileEntries
                        where !e.IsADirectory &&
                              !e.FileName.EndsWith(Const.FileExtensionDriverInfo, StringComparison.InvariantCultureIgnoreCase) &&
                              !e.FileName.EndsWith(Const.FileExtensionDriverDescription, StringComparison.InvariantCultureIgnoreCase) &&
                              !e.FileName.EndsWith(Const.FileExtensionDiagramAddition, StringComparison.InvariantCultureIgnoreCase)
                        select e;

            // unzip into TEMP directory
            String tempDir = Path.GetTempFileName();
            // GetTempFileName creates a uniquely named empty file. Deleting it and creating a
            // directory with the same name gives a fresh folder, so files from different imports
            // cannot collide.
            File.Delete(tempDir);
            Directory.CreateDirectory(tempDir);

            // capture expansion states of the treeview
            DTE2 dte2 = dte as DTE2;
            Debug.Assert( dte2 != null, "Failed to accquire the DTE2 service");

            // Expansion states are captured before any item is added and reapplied after the loop,
            // so the nodes that were open before the import are open again afterwards.
            UIHierarchyExtensions.StateCapture nodeStates =
                UIHierarchyExtensions.UIHierarchyItems_CaptureExpandedState(dte2.ToolWindows.SolutionExplorer);

            foreach (var file in files)
            {
                // An entry whose path would resolve outside the temporary folder is skipped and
                // not extracted.
                if (!IsInsideFolder(tempDir, file.FileName))
                    continue;

                zfd.UncompressZipEntry(file, tempDir, true);

                // move to drivers folder - or if that file exists delete the file before!
                String fileSrc = Path.Combine(tempDir, file.FileName);
                // Only the file name is kept, so the package's folder structure is flattened into
                // Drivers. When two entries in different folders have the same name, the later one
                // replaces the earlier one.
                String fileDst = Path.Combine(driversFolder, Path.GetFileName(file.FileName));
                // File.Move throws when the destination already exists, so the old file is deleted
                // first; re-importing a driver therefore replaces its files on disk.
                if (File.Exists(fileDst)) File.Delete(fileDst);
                // After the move, the file becomes a project item only if no existing item has the
                // same path (compared case-insensitively), so repeated imports do not create
                // duplicate items.
                File.Move(fileSrc, fileDst);

                // add file to project
                if( !selectedProject.FindAllFiles().Any(x => x.get_FileNames(0).Equals(fileDst,StringComparison.InvariantCultureIgnoreCase)) )
                    selectedProject.ProjectItems.AddFromFile(fileDst);
            }
            zfd.Close();

            UIHierarchyExtensions.UIHierarchyItems_RestoreExpandedState(dte2.ToolWindows.SolutionExplorer, nodeStates);
        }

        /// <summary>
        /// Returns the chosen driver with its info file location filled in. It returns null when
        /// the dialog is cancelled, nothing is selected, the choice has no package location, or its
        /// info entry cannot be extracted.
        /// </summary>
        public IDriverInformation GetUsersSelection(List<IDriverInformation> drivers)
        {
            DriverSelectionForm selection = new DriverSelectionForm();

            // Only drivers that report IsValid are offered. FindAll builds a new list, so the
            // caller's list is unchanged.
            List<IDriverInformation> filteredInformations = drivers.FindAll(di => di.IsValid);

            foreach (IDriverInformation di in filteredInformations)
            {
                selection.bs_driverInformation.Add(di);
            }

            IDriverInformation selectedInformation = null;

            if (selection.ShowDialog() == DialogResult.OK)
            {
                if (selection.SelectedDriver == null)
                {
                    selection.Dispose();
                    return null;
                }

                if (!String.IsNullOrEmpty(selection.SelectedDriver.DriverPackageFileLocation))
                {
                    selectedInformation = selection.SelectedDriver;
                    // A driver that did not come from the scan may have no extracted info path
                    // yet, so the entry is extracted here and the path is written back onto the
                    // selected object.
                    if (String.IsNullOrEmpty(selectedInformation.DriverInfoFileLocation))
                    {
                        string destinationDriverInfoLocation = GetDriverInfoFromDriverPackage(
                                                                    selectedInformation.DriverPackageFileLocation);
                        if (String.IsNullOrEmpty(destinationDriverInfoLocation))
                        {
                            selectedInformation = null;
                        }
                        else
                        {
                            selectedInformation.DriverInfoFileLocation = destinationDriverInfoLocation;
                        }
                    }
                }
            }
            selection.Dispose();
            return selectedInformation;
        }

        #region private static helper functions

        /// <summary>
        /// Reads Install_Dir under HKLM\Software\Flow. If a key is missing, OpenSubKey returns null
        /// and the next call throws into the catch. So a missing key, a missing directory and a
        /// registry access error all yield "".
        /// </summary>
        private static String GetFlowInstallationPath()
        {
            try
            {
                RegistryKey HKLM = Registry.LocalMachine;
                RegistryKey software = HKLM.OpenSubKey("Software");
                RegistryKey flow = software.OpenSubKey("Flow");
                String instDir = flow.GetValue("Install_Dir", "") as String;
                flow.Close();
                software.Close();
                if (Directory.Exists(instDir))
                    return instDir;
                else
                    return "";
            }
            catch
            {
                return "";
            }

        }
        #endregion
    }
}
