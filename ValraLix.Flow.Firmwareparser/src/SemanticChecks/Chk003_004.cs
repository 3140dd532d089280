/*
 * Reports 003 when a description has neither a firmware name nor a driver name, and 004 when it
 * has both, so exactly one must be set.
 */
using System.Collections.Generic;

namespace ValraLix.Flow.Firmwareparser.SemanticChecks
{
    class Chk003_004 : SemanticCheckBase
    {
        public Chk003_004(IList<ParsingMessage> messages)
            : base(messages)
        { }

        public override void Check(CodeDescription doc)
        {
            // Null, empty and whitespace-only values all count as absent.
            bool hasFirmwareName = !string.IsNullOrWhiteSpace(doc.firmwarename ?? "");
            bool hasDriverName = !string.IsNullOrWhiteSpace(doc.drivername ?? "");

            if (!hasFirmwareName && !hasDriverName)
                ReportError("003", "The file annotation @firmwarename or @drivername is missing.");

            if (hasFirmwareName && hasDriverName)
                ReportError("004", "Do not use both @firmwarename and @drivername in one file.");
        }
    }
}
