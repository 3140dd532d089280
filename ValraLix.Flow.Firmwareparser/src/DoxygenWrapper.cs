using System;
using System.Diagnostics;
using System.Text;
using System.Collections.Generic;

namespace ValraLix.Flow.Firmwareparser
{
    /// <summary>
    /// Implements methods to execute the doxygen document generation tool
    /// from .NET.
    /// </summary>
    public class DoxygenWrapper
    {
        /// <summary>
        /// Holds the doxyfile text: first the template from doxygen, then with the overrides
        /// appended, then fed to the documentation run.
        /// </summary>
        private string doxyfile;

        /// <summary>
        /// The path to the doxygen executable. If this is only the executable name 
        /// it must be within the PATH environment variable.
        /// </summary>
        public string DoxygenExecutable { get; set; }

        /// <summary>
        /// PROJECT_NAME tag of doxygen.
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// PROJECT_NUMBER tag of doxygen.
        /// </summary>
        public string ProjectNumber { get; set; }

        /// <summary>
        /// OUTPUT_DIRECTORY tag of doxygen.
        /// </summary>
        public string OutputDirectory { get; set; }

        /// <summary>
        /// ALIASES tag of doxygen.
        /// </summary>
        public IList<string> Aliases { get; private set; }

        /// <summary>
        /// HIDE_UNDOC_MEMBERS tag of doxygen.
        /// </summary>
        public bool HideUndocMembers { get; set; }

        /// <summary>
        /// HIDE_UNDOC_CLASSES tag of doxygen.
        /// </summary>
        public bool HideUndocClasses { get; set; }

        /// <summary>
        /// INPUT tag of doxygen.
        /// </summary>
        public IList<string> Input { get; private set; }

        /// <summary>
        /// FILE_PATTERNS tag of doxygen.
        /// </summary>
        public string FilePatterns { get; set; }

        /// <summary>
        /// GENERATE_HTML, GENERATE_LATEX, GENERATE_RTF, GENERATE_MAN, GENERATE_XML tags of doxygen.
        /// </summary>
        public DoxygenOutput Generate { get; set; }

        /// <summary>
        /// XML_OUTPUT tag of doxygen.
        /// </summary>
        public string XmlOutput { get; set; }

        /// <summary>
        /// XML_PROGRAMLISTING tag of doxygen.
        /// </summary>
        public bool XmlProgrammlisting { get; set; }

        /// <summary>
        /// INPUT_ENCODING tag of doxygen.
        /// </summary>
        public string InputEncoding { get; set; }

        /// <summary>
        /// Initializes a new DoxygenWrapper object with default empty values.
        /// </summary>
        public DoxygenWrapper()
        {
            Aliases = new List<string>();
            Input = new List<string>();

            InputEncoding = "";
        }

        /// <summary>
        /// Runs the doxygen document generator with the given values from the class properties.
        /// </summary>
        /// <param name="status">Contains the stdout of the doxygen process.</param>
        /// <returns>Contains the stderr of the doxygen process.</returns>
        public string RunDoxygen(out string status)
        {
            // Order matters: the template must exist before ManipulateTemplate appends to it, and
            // the result is what GenerateDocumentation sends on stdin.
            GenerateTemplate();
            ManipulateTemplate();

            string err;
            GenerateDocumentation(out status, out err);

            return err;
        }

        private void GenerateTemplate()
        {
            string doc;
            // "-s -g -" writes a template without comments to stdout; any stderr output throws,
            // since a broken template would spoil the run.
            ExecuteDoxygen("-s -g -", null, true, out doc);
            doxyfile = doc;
        }

        private void ManipulateTemplate()
        {
            StringBuilder sb = new StringBuilder(doxyfile);
            // Settings are appended after the template because a later assignment in a doxyfile
            // overrides an earlier one.
            sb.AppendLine();

            sb.AppendLine("#---------------------------------------------------------------------------");
            sb.AppendLine("# Values from DoxygenWrapper.net overwriting the default values above");
            sb.AppendLine("#---------------------------------------------------------------------------");
            
            sb.AppendLine("PROJECT_NAME = \"" + ProjectName + "\"");
            sb.AppendLine("PROJECT_NUMBER = \"" + ProjectNumber + "\"");
            sb.AppendLine("OUTPUT_DIRECTORY = \"" + OutputDirectory + "\"");
            // ALIASES and INPUT use += so each entry adds to the list instead of replacing it.
            // Values are put in quotes but quotes inside them are not escaped.
            foreach (string alias in Aliases) sb.AppendLine("ALIASES += \"" + alias + "\"");
            sb.AppendLine("HIDE_UNDOC_MEMBERS = " + (HideUndocMembers ? "YES" : "NO"));
            sb.AppendLine("HIDE_UNDOC_CLASSES = " + (HideUndocClasses ? "YES" : "NO"));
            foreach (string input in Input) sb.AppendLine("INPUT += \"" + input + "\"");
            sb.AppendLine("FILE_PATTERNS = \"" + FilePatterns + "\"");
            sb.AppendLine("XML_OUTPUT = \"" + XmlOutput + "\"");
            sb.AppendLine("XML_PROGRAMLISTING = " + (XmlProgrammlisting ? "YES" : "NO"));
            // INPUT_ENCODING is only written when set, so the template default stays otherwise;
            // the constructor sets it to empty so Length never sees null.
            if (InputEncoding.Length > 0) sb.AppendLine("INPUT_ENCODING = \"" + InputEncoding + "\"");

            // Each flag of Generate maps to its own YES/NO tag; None turns all five off.
            sb.AppendLine("GENERATE_HTML = " + ((Generate & DoxygenOutput.Html) == DoxygenOutput.Html ? "YES" : "NO"));
            sb.AppendLine("GENERATE_LATEX = " + ((Generate & DoxygenOutput.LaTex) == DoxygenOutput.LaTex ? "YES" : "NO"));
            sb.AppendLine("GENERATE_RTF = " + ((Generate & DoxygenOutput.Rtf) == DoxygenOutput.Rtf ? "YES" : "NO"));
            sb.AppendLine("GENERATE_MAN = " + ((Generate & DoxygenOutput.Man) == DoxygenOutput.Man ? "YES" : "NO"));
            sb.AppendLine("GENERATE_XML = " + ((Generate & DoxygenOutput.Xml) == DoxygenOutput.Xml ? "YES" : "NO"));

            doxyfile = sb.ToString();
        }

        private void GenerateDocumentation(out string output, out string err)
        {
            // "-" makes doxygen read the config from stdin. Errors are not thrown here but
            // returned to the caller, as doxygen warnings go to stderr.
            ExecuteDoxygen("-", doxyfile, false, out output, out err);
        }

        private void ExecuteDoxygen(string doxygenParameter, string stdInput, bool throwException, out string output)
        {
            string err;
            ExecuteDoxygen(doxygenParameter, stdInput, throwException, out output, out err);
        }

        private void ExecuteDoxygen(string doxygenParameter, string stdInput, bool throwException, out string output, out string err)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(DoxygenExecutable, doxygenParameter);
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            // Stdin is only redirected when there is input to send; writing to an unredirected
            // StandardInput would throw.
            startInfo.RedirectStandardInput = stdInput != null;
            startInfo.CreateNoWindow = true;

            var doxygen = new Process();
            doxygen.StartInfo = startInfo;
            doxygen.Start();

            if (stdInput != null)
            {
                doxygen.StandardInput.WriteLine(stdInput);
                // Closing stdin signals end of config; without it doxygen would wait for more
                // input.
                doxygen.StandardInput.Close();
            }

            StringBuilder sbOutput = new StringBuilder();
            // Output is read asynchronously on both streams so that neither pipe can fill and
            // block doxygen.
            doxygen.OutputDataReceived += (sender, e) => { sbOutput.AppendLine(e.Data); };
            doxygen.BeginOutputReadLine();

            StringBuilder sbErr = new StringBuilder();
            doxygen.ErrorDataReceived += (sender, e) => { sbErr.AppendLine(e.Data); };
            doxygen.BeginErrorReadLine();

            // The parameterless WaitForExit also waits for the async readers to reach end of
            // stream, so both builders are complete afterwards.
            doxygen.WaitForExit();

            err = sbErr.ToString().Trim();
            if (throwException && err.Length > 0)
                throw new DoxygenException(err);

            output = sbOutput.ToString().Trim();

        }

        /// <summary>
        /// Generates a doxygen alias for aliasing a command with parameters to XML.
        /// </summary>
        /// <param name="name">The alias name.</param>
        /// <returns>The alias subtitution as declared in the doxygen specifications.</returns>
        public static string XmlAliasWithParameter(string name)
        {
            // For name "foo" this gives foo{1}=\xmlonly<foo>\1</foo>\endxmlonly, so "@foo bar"
            // becomes <foo>bar</foo> in the XML output.
            return string.Format(@"{0}{{1}}=\xmlonly<{0}>\1</{0}>\endxmlonly", name);
        }

        /// <summary>
        /// Generates a doxygen alias for aliasing a command without parameters to XML.
        /// </summary>
        /// <param name="name">The alias name.</param>
        /// <returns>The alias subtitution as declared in the doxygen specifications.</returns>
        public static string XmlAliasWithoutParameter(string name)
        {
            // For name "foo" this gives foo=\xmlonly<foo />\endxmlonly, an empty marker element.
            return string.Format(@"{0}=\xmlonly<{0} />\endxmlonly", name);
        }
    }
}
