using System;
using System.IO;
using Xunit;

namespace Flow.FlowHost.Tests
{
    public class FlowHostTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "FlowHostTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // A project folder with one datastructures document whose two variables share a name:
        // FlowHost opens the project, validates the document through its document data, and the
        // rule's error reaches the error list.
        [Fact]
        public void ValidateDatastructuresDocumentReportsErrorsInErrorList()
        {
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Node.flowproj"),
                "<Project Kind=\"{8BC9CEB8-8B4A-11D0-8D11-00A0C91BC942}\"><Item Include=\"Sample.datastruct\" /></Project>");
            File.WriteAllText(Path.Combine(dir, "Sample.datastruct"),
                "<datastructureModel dslVersion=\"1.0.0.0\" Id=\"f1c03840-2d83-45e1-aeef-305a2f66458b\" version=\"2\" xmlns=\"http://schemas.microsoft.com/dsltools/Datastructures\">" +
                "<variables><variable name=\"Speed\" internalRecordId=\"10\" type=\"float\" /><variable name=\"Speed\" internalRecordId=\"11\" type=\"bool\" /></variables>" +
                "</datastructureModel>");

            var output = new StringWriter();
            int exitCode = Program.Run(new[] { dir, "validate", "Sample.datastruct" }, output);

            string text = output.ToString();
            Assert.Equal(1, exitCode);
            Assert.Contains("Opened Sample.datastruct: DatastructureModel", text);
            Assert.Contains("Validated Sample.datastruct: errors found.", text);
            Assert.Contains("error: DatastructureModel.ValidateNames: The Name (Speed) of the following elements must be unique", text);
        }
    }
}
