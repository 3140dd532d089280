/*
 * Writes the given C, after an include of flow.h, into a fresh temporary folder and runs gcc
 * syntax-only with warnings as errors; a nonzero exit fails the test, showing gcc's messages and
 * the code.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace CodeGen.Tests
{
    /// <summary>Compiles generated C with gcc -fsyntax-only against TestData/flow.h.</summary>
    internal static class CCheck
    {
        public static void AssertCompiles(string code)
        {
            // A random folder name keeps repeated or parallel runs from overwriting each other's
            // file.
            string folder = Path.Combine(Path.GetTempPath(), "codegen-tests-" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "flow.c");
            File.WriteAllText(file, "#include \"flow.h\"\n" + code);
            string header = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData");
            var info = new ProcessStartInfo("gcc", "-fsyntax-only -Wall -Werror -I \"" + header + "\" \"" + file + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
            };
            using (var gcc = Process.Start(info))
            {
                // Standard error is read to the end before waiting, so gcc cannot stall on a full
                // pipe.
                string errors = gcc.StandardError.ReadToEnd();
                gcc.WaitForExit();
                Assert.True(gcc.ExitCode == 0, errors + "\n" + code);
            }
            Directory.Delete(folder, true);
        }
    }
}
