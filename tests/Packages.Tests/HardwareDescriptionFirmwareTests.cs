using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Shell;
using ValraLix.Flow.HardwareDescription;
using Xunit;
using static Packages.Tests.HardwareDescriptionProject;

namespace Packages.Tests
{
    // The designer's model code runs on one thread (the shell's), so its documents are not opened in parallel.
    [Collection("Hardware description documents")]
    public class HardwareDescriptionFirmwareTests
    {
        private const string Header = @"/**
 * @file
 * @firmwarename{LedBoard}
 * @vendorname{Example Sensors}
 * @version 1.0
 */
#include <stdbool.h>
#include <stdint.h>

/**
 * Reads the light sensor.
 * @input{Light}
 * @param lux @field{Lux} the measured value
 */
bool ReadLight(int16_t *lux);

/**
 * Switches the LED.
 * @output{Led}
 * @param on @field{On}
 */
bool SetLed(bool on);
";

        /// <summary>Runs Parse Firmware on Board.hardware with the given source file chosen; returns the message boxes shown.</summary>
        private static System.Collections.Generic.List<string> ParseFirmware(HardwareDescriptionProject project, string source, ErrorListProvider errorList)
        {
            // Debian's doxygen, under the file name the option page asks for
            string doxygen = Path.Combine(project.Folder, "tools", "doxygen.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(doxygen));
            Process.Start("ln", "-s /usr/bin/doxygen \"" + doxygen + "\"").WaitForExit();
            project.Host.OptionPages.Set(typeof(FirmwareParserOptionPage), "DoxygenExecutable", doxygen);

            var service = new FirmwareParserService(project.Host, project.Host.OptionPages.Get<FirmwareParserOptionPage>(), errorList);
            using (var answerer = new DialogAnswerer(project.PathOf(source)))
            {
                service.ParseFirmwareCommandInvoke(project.Host.Project.FindItem(project.PathOf("Board.hardware")));
                return answerer.Messages;
            }
        }

        [Fact]
        public void ParseFirmwareFillsTheModelFromTheAnnotatedSources()
        {
            using (var project = Create(File_("Board.hardware", ""), File_("LedBoard.h", Header)))
            {
                Assert.Empty(ParseFirmware(project, "LedBoard.h", new ErrorListProvider(project.Host)));

                var docData = (HardwareDescriptionDocData)project.Host.RunningDocumentTable.Find(project.PathOf("Board.hardware")).DocData;
                var platform = (HardwarePlatform)docData.Model().Platforms.Single();
                Assert.Equal("LedBoard", platform.Name);
                Assert.Equal("LedBoard.h", platform.HeaderFile);
                Assert.Equal("Lux", platform.Inputs.Single(i => i.Name == "Light").Fields.Single().Name);
                Assert.Equal("On", platform.Outputs.Single(o => o.Name == "Led").Fields.Single().Name);
                Assert.NotEmpty(docData.Model().DataTypes);
            }
        }

        [Fact]
        public void ParseErrorsGoToTheErrorListAndLeaveTheModel()
        {
            string broken = Header.Replace(" * @output{Led}\n", "");
            using (var project = Create(File_("Board.hardware", ""), File_("LedBoard.h", broken)))
            {
                var errorList = new ErrorListProvider(project.Host);
                Assert.Single(ParseFirmware(project, "LedBoard.h", errorList));
                Assert.Contains(errorList.Tasks.Cast<TaskListItem>(), t => t.Text.StartsWith("001a:") && t.Priority == TaskPriority.High);

                var docData = (HardwareDescriptionDocData)project.Host.RunningDocumentTable.Find(project.PathOf("Board.hardware")).DocData;
                Assert.Equal("", docData.Model().Platforms.Single().Name);
            }
        }
    }
}
