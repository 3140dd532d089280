/*
 * Updates text template files after a project is renamed. For each .tt file in the project, every
 * occurrence of the old project file name directly followed by a double quote is replaced with the
 * new file name plus a quote. The file is then rewritten in the encoding it was read with.
 */
using System;
using System.IO;
using System.Linq;
using ValraLix.VsxTools;
using EnvDTE;

namespace ValraLix.Flow.UiSupportPackage
{
    internal class RenameProjectHandler
    {
        /// <summary>
        /// Does nothing unless IsLanraDexDslProject is true. Both names are cut down to file names,
        /// so old Foo.proj and new Bar.proj turn every Foo.proj" into Bar.proj".
        /// </summary>
        public static void ProjectEvents_ProjectRenamed(Project project, string oldName)
        {
            if(!project.IsLanraDexDslProject()) return;
            var name = Path.GetFileName(oldName);
            var newName = Path.GetFileName(project.FullName);

            var allFiles = project.FindAllFiles();
            var cbmFiles = allFiles.Where(i => i.get_FileNames(0).EndsWith(".tt", StringComparison.InvariantCultureIgnoreCase));
            foreach (var item in cbmFiles)
            {
                ReplaceInTt(item.get_FileNames(0), name, newName);
            }
        }

        private static void ReplaceInTt(string ttFile, string name, string newName)
        {
            // Files that the project lists but that are missing on disk are skipped.
            if (!File.Exists(ttFile))
                return;

            StreamReader reader = null;
            StreamWriter writer = null;
            try
            {
                reader = new StreamReader(ttFile);
                var content = reader.ReadToEnd();
                var textEncoding = reader.CurrentEncoding;
                reader.Close();

                // A file is written back only when it contains a match, so templates without one
                // stay untouched, and the encoding detected on read is reused for the write.
                if (content.Contains(name+@""""))
                {
                    content = content.Replace(name+@"""",newName+@"""");
                    writer = new StreamWriter(ttFile,false,textEncoding);
                    writer.Write(content);
                    writer.Close();
                }
            }
            catch
            {
                //this is not a good idea, but rename should work 99% of the cases
            }
            finally
            {
                if(reader != null)
                    reader.Close();

                if(writer != null)
                    writer.Close();
            }
        }
    }
}
