/*
 * Checks that the project holds exactly one hardware description. It logs one project error naming
 * the project file when there are none, and another listing every hardware description file name
 * when there are several.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValraLix.Flow.Datastructures;
using ValraLix.Flow.HardwareDescription;
using System.IO;
using ValraLix.Flow.DataFlow;

namespace ValraLix.GlobalValidation
{
	class ExactlyOneHardwareInfo : GlobalValidationRule
	{
		public ExactlyOneHardwareInfo(string projectFileName, GlobalValidationErrorListObserver errorListObserver)
			: base(projectFileName, errorListObserver)
		{ }

		public override void Validate(Dictionary<string, HardwareDescriptionModel> hardwareInfos, Dictionary<string, DatastructureModel> datastructures, Dictionary<string, DataFlowModel> dataflows)
		{
			// Check that exactly one hardware info is present
            int count = hardwareInfos.Count();
            // Missing files still count, because the loader adds them as keys with a null model.
            if (count == 0)
				LogProjectError("The project '{0}' does not contain any Hardwaredescription file (.hardwareinfo).", Path.GetFileName(projectFileName));
			else if(count > 1)
			{
				// Only the name part of each key is listed, so keys "C:\p\a.hardwareinfo" and
				// "C:\p\b.hardwareinfo" give "a.hardwareinfo, b.hardwareinfo".
				var hwInfos = string.Join(", ", hardwareInfos.Select(x => Path.GetFileName(x.Key)).ToArray());
				LogProjectError("The project '{0}' contains more than one Hardwaredescription file (.hardwareinfo): {1}.", Path.GetFileName(projectFileName), hwInfos);
			}
		}
	}
}
