/*
 * Reports a project error for each file name that two or more data flow paths share. Only the name
 * part of each path is compared, so files in different folders with the same name still clash.
 */
using System.Collections.Generic;
using System.Linq;
using ValraLix.Flow.Datastructures;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.DataFlow;
using System.IO;

namespace ValraLix.GlobalValidation
{
	class DataFlowFilenameUniqueness : GlobalValidationRule
	{
		public DataFlowFilenameUniqueness(string projectFileName, GlobalValidationErrorListObserver errorListObserver)
			: base(projectFileName, errorListObserver)
		{ }

		public override void Validate(Dictionary<string, HardwareDescriptionModel> hardwareInfos, Dictionary<string, DatastructureModel> datastructures, Dictionary<string, DataFlowModel> dataflows)
		{
			// Grouping uses Path.GetFileName with the default ordinal string comparison, so
			// "a/x.flow" and "b/x.flow" form one group with key "x.flow", but "X.flow" forms a
			// separate group.
			var grp = from f in dataflows.Keys
					  group f by Path.GetFileName(f) into g
					  select g;
			foreach (var g in grp.Where(g => g.Count() > 1))
			{
				var files = string.Join(", ", g.ToArray());
				LogProjectError("The project contains more than one file with the name '{0}': {1}", g.Key, files);
			}
		}
	}
}
