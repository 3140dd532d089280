/*
 * Extension methods that classify a project by its contents: one checks for a named project
 * global, and the other also needs a hardware description file.
 */
using System;
using System.Linq;
using EnvDTE;
using ValraLix.VsxTools;

namespace ValraLix.Flow.UiSupportPackage
{
    public static class ProjectExtensions
    {
        public static bool IsLanraDexDslProject( this Project project )
        {
            return project.Globals.get_VariableExists( "LanraDexDsl" );
        }

        public static bool IsLanraDexDslHardwarePlatformProject( this Project project )
        {
            if (!project.IsLanraDexDslProject())
                return false;

            // Only the first file name of each item is checked against the extension,
            // case-insensitively.
            var projectItems = project.FindAllFiles();
            return
                projectItems.Any(
                    x => x.FileNames[0].EndsWith( Flow.Const.FileExtensionHardwareDescription,
                                                  StringComparison.InvariantCultureIgnoreCase ) );
        }
    }
}
