/*
 * Checks each model path given to the rule against the disk and logs a file error for each path
 * that is missing, covering hardware descriptions, then data structures, then data flows.
 */
using System.Collections.Generic;
using ValraLix.Flow.Datastructures;
using ValraLix.Flow.HardwareDescription;
using System.IO;
using ValraLix.Flow.DataFlow;

namespace ValraLix.GlobalValidation
{
	/// <summary>
	/// Reports every model file of the project that does not exist on disk.
	/// </summary>
	class FileExist : GlobalValidationRule
	{
		public FileExist(string projectFileName, GlobalValidationErrorListObserver errorListObserver)
			: base(projectFileName, errorListObserver)
		{ }

		public override void Validate(Dictionary<string, HardwareDescriptionModel> hardwareInfos, Dictionary<string, DatastructureModel> datastructures, Dictionary<string, DataFlowModel> dataflows)
		{
			// Missing files reach this rule as keys because the loader adds them with a null model
			// instead of dropping them.
			CheckFileExists(hardwareInfos.Keys);
			CheckFileExists(datastructures.Keys);
            CheckFileExists(dataflows.Keys);
        }

		void CheckFileExists(IEnumerable<string> files)
		{
			// The missing path is passed as LogError's file argument, unlike the project-level
			// rules, which log through LogProjectError.
			foreach (var filename in files)
				if (!File.Exists(filename))
					LogError(filename, "The file '{0}' does not exist.", filename);
		}

	}
}
