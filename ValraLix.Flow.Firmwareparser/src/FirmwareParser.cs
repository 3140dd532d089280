using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.Xsl;
using ValraLix.Flow.Firmwareparser.SemanticChecks;

namespace ValraLix.Flow.Firmwareparser
{
    /// <summary>
    /// Parses the annotated C sources of a firmware or driver: doxygen writes their XML
    /// documentation, Compound2DslInfos turns it into a code description, which is checked against
    /// FirmwareInfo, read with XmlSerializer and run through every semantic check. Everything found
    /// on the way ends up in Messages; the code description is only worth using when no message
    /// has Error priority.
    /// </summary>
    /// <remarks>
    /// The annotations are doxygen commands written in the documentation comments, a value in
    /// braces: @input{Temperature}. A function names its role and the element it belongs to
    /// (@event, @eventCallback, @getVariable, @setVariable, @input, @inputInit, @output, @outputInit),
    /// optionally @field{name} and @multiplicity{n}; a parameter, in its @param text, its role
    /// (@parameter{name}, @field{name}, @fieldenabled{name}, @enabled) and @default{value}; the file
    /// comment @firmwarename or @drivername, @productname, @vendorname, @producturl, @vendorurl and
    /// doxygen's own @version.
    /// </remarks>
    public class FirmwareParser : IDisposable
    {
        /// <summary>
        /// Annotations that carry a value: @name{value}.
        /// </summary>
        public static readonly string[] AnnotationsWithParameter =
        {
            "event", "eventCallback", "getVariable", "setVariable", "input", "inputInit", "output", "outputInit",
            "field", "multiplicity", "parameter", "fieldenabled", "default",
            "firmwarename", "drivername", "productname", "vendorname", "producturl", "vendorurl"
        };

        /// <summary>
        /// Annotations without a value: @name.
        /// </summary>
        public static readonly string[] AnnotationsWithoutParameter = { "enabled" };

        private static readonly Regex doxygenMessage = new Regex(@"^(?<file>.+?):(?<line>\d+): (?<kind>warning|error): (?<text>.*)$");

        private readonly List<ParsingMessage> messages = new List<ParsingMessage>();
        private string workDirectory;
        private CodeDescription code;

        public FirmwareParser()
        {
            DoxygenExecutable = "doxygen";
        }

        /// <summary>
        /// The doxygen program; a bare name is looked up in PATH.
        /// </summary>
        public string DoxygenExecutable { get; set; }

        public IList<ParsingMessage> Messages { get { return messages; } }

        /// <summary>
        /// The code description of the last Parse, null if it got no code description.
        /// </summary>
        public CodeDescription GetCodeDescription()
        {
            return code;
        }

        public void Parse(string[] files)
        {
            messages.Clear();
            code = null;

            if (workDirectory == null)
            {
                workDirectory = Path.Combine(Path.GetTempPath(), "Firmwareparser." + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(workDirectory);
            }
            string xmlDirectory = Path.Combine(workDirectory, "xml");
            if (Directory.Exists(xmlDirectory))
                Directory.Delete(xmlDirectory, true);

            if (!RunDoxygen(files))
                return;

            XDocument compounds = ReadCompounds(xmlDirectory);
            if (compounds == null)
                return;

            code = ReadCodeDescription(Transform(compounds));
            if (code == null)
                return;
            if (code.function == null)
                code.function = new function[0];

            foreach (SemanticCheckBase check in CreateChecks())
                check.Check(code);
        }

        private IEnumerable<SemanticCheckBase> CreateChecks()
        {
            yield return new Chk001(messages);
            yield return new Chk002(messages);
            yield return new Chk003_004(messages);
            yield return new Chk020(messages);
            yield return new Chk021(messages);
            yield return new Chk022(messages);
            yield return new Chk023(messages);
            yield return new Chk050(messages);
            yield return new Chk051(messages);
        }

        private bool RunDoxygen(string[] files)
        {
            var doxygen = new DoxygenWrapper();
            doxygen.DoxygenExecutable = DoxygenExecutable;
            doxygen.ProjectName = "Firmware";
            doxygen.OutputDirectory = workDirectory;
            doxygen.HideUndocMembers = true;
            doxygen.HideUndocClasses = true;
            doxygen.Generate = DoxygenOutput.Xml;
            doxygen.XmlOutput = "xml";
            doxygen.XmlProgrammlisting = false;
            foreach (string name in AnnotationsWithParameter)
                doxygen.Aliases.Add(DoxygenWrapper.XmlAliasWithParameter(name));
            foreach (string name in AnnotationsWithoutParameter)
                doxygen.Aliases.Add(DoxygenWrapper.XmlAliasWithoutParameter(name));
            // The input is the files themselves, which doxygen reads whatever FILE_PATTERNS says,
            // so no pattern is given.
            foreach (string file in files)
                doxygen.Input.Add(Path.GetFullPath(file));

            string status;
            string err;
            try
            {
                err = doxygen.RunDoxygen(out status);
            }
            catch (DoxygenException e)
            {
                messages.Add(new ParsingMessage(ParsingMessagePriority.Error, "Doxygen failed: " + e.Message, null, 0));
                return false;
            }
            catch (Win32Exception e)
            {
                messages.Add(new ParsingMessage(ParsingMessagePriority.Error, string.Format("Doxygen ('{0}') could not be started: {1}", DoxygenExecutable, e.Message), null, 0));
                return false;
            }

            AddDoxygenMessages(err);
            return true;
        }

        /// <summary>
        /// Doxygen writes "file:line: warning: text" (or error), continued on further lines.
        /// </summary>
        private void AddDoxygenMessages(string err)
        {
            ParsingMessage last = null;
            foreach (string line in err.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Match m = doxygenMessage.Match(line);
                if (m.Success)
                {
                    var priority = m.Groups["kind"].Value == "error" ? ParsingMessagePriority.Error : ParsingMessagePriority.Warning;
                    last = new ParsingMessage(priority, "Doxygen: " + m.Groups["text"].Value.Trim(), m.Groups["file"].Value, int.Parse(m.Groups["line"].Value));
                    messages.Add(last);
                }
                else if (last != null)
                {
                    messages[messages.Count - 1] = last = new ParsingMessage(last.Priority, last.Text + " " + line.Trim(), last.File, last.Line);
                }
                else
                {
                    last = new ParsingMessage(ParsingMessagePriority.Warning, "Doxygen: " + line.Trim(), null, 0);
                    messages.Add(last);
                }
            }
        }

        /// <summary>
        /// Puts the compounddef of every file doxygen documented into one doxygen element.
        /// </summary>
        private XDocument ReadCompounds(string xmlDirectory)
        {
            string index = Path.Combine(xmlDirectory, "index.xml");
            if (!File.Exists(index))
            {
                messages.Add(new ParsingMessage(ParsingMessagePriority.Error, "Doxygen wrote no XML output.", null, 0));
                return null;
            }
            var all = new XElement("doxygen");
            foreach (XElement compound in XDocument.Load(index).Root.Elements("compound").Where(c => (string)c.Attribute("kind") == "file"))
            {
                string file = Path.Combine(xmlDirectory, (string)compound.Attribute("refid") + ".xml");
                all.Add(XDocument.Load(file).Root.Elements("compounddef"));
            }
            return new XDocument(all);
        }

        private string Transform(XDocument compounds)
        {
            var xslt = new XslCompiledTransform();
            using (var reader = XmlReader.Create(new StringReader(Resource.Compound2DslInfos)))
                xslt.Load(reader);
            var result = new StringWriter();
            using (var reader = compounds.CreateReader())
                xslt.Transform(reader, null, result);
            return result.ToString();
        }

        /// <summary>
        /// Checks the code description against FirmwareInfo and reads it; null if it breaks the
        /// schema (an annotation with a wrong value, such as @multiplicity{two}).
        /// </summary>
        private CodeDescription ReadCodeDescription(string description)
        {
            var settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            using (var schema = XmlReader.Create(new StringReader(Resource.FirmwareInfo)))
                settings.Schemas.Add(null, schema);
            int errors = 0;
            settings.ValidationEventHandler += (sender, e) =>
            {
                errors++;
                messages.Add(new ParsingMessage(ParsingMessagePriority.Error, "The code description is not valid: " + e.Message, null, 0));
            };

            using (var validator = XmlReader.Create(new StringReader(description), settings))
                while (validator.Read()) { }
            if (errors > 0)
                return null;

            var serializer = new XmlSerializer(typeof(CodeDescription));
            using (var reader = new StringReader(description))
                return (CodeDescription)serializer.Deserialize(reader);
        }

        public void Dispose()
        {
            if (workDirectory != null && Directory.Exists(workDirectory))
                Directory.Delete(workDirectory, true);
            workDirectory = null;
        }
    }
}
