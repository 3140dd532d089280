/*
 * Loads each model file of one project into its own modeling store, then runs every global
 * validation rule found in this assembly against the loaded models. When allowed, it also runs the
 * framework's save-category validation on each store. Calls must come in order: LoadModels fills
 * the dictionaries and stores, Validate reads them, and Dispose releases the stores and nulls the
 * collections. Data types come from the first hardware description and are added to each data
 * structure and data flow store. All messages go through the shared observer and reach the error
 * list in one Write at the end of Validate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using ValraLix.Flow.Datastructures;
using ValraLix.Flow.HardwareDescription;
using ValraLix.VsxTools;
using Microsoft.VisualStudio.Shell.Interop;
using ValraLix.Flow.DataFlow;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.IO;
using System.Diagnostics;
using ValraLix.Flow.DataTypes;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;

namespace ValraLix.GlobalValidation
{
	public class GlobalValidator : IDisposable
	{
		private readonly IVsHierarchy project;
		private readonly string projectFileName;
		private readonly IServiceProvider serviceProvider;
		private readonly GlobalValidationErrorListObserver errorListObserver;

		public IEnumerable<string> HardwareInfosFiles { get; private set; }
		public IEnumerable<string> DatastructuresFiles { get; private set; }
		public IEnumerable<string> DataflowsFiles { get; private set; }

		/// <summary>
		/// Keyed by full file name; a file missing at load time appears with a null model.
		/// </summary>
		private Dictionary<string, HardwareDescriptionModel> HardwareInfos = new Dictionary<string, HardwareDescriptionModel>();
		private Dictionary<string, DatastructureModel> Datastructures = new Dictionary<string, DatastructureModel>();
        private Dictionary<string, DataFlowModel> Dataflows = new Dictionary<string, DataFlowModel>();

        /// <summary>
        /// Holds one store per file that existed at load time, keyed by path; missing files get
        /// none, so detail validation and Dispose touch only loaded models.
        /// </summary>
        private Dictionary<string, Store> stores = new Dictionary<string, Store>();

		public GlobalValidator(IVsHierarchy project, IServiceProvider serviceProvider, GlobalValidationErrorListObserver errorListObserver)
		{
			this.project = project;
			this.errorListObserver = errorListObserver;
			this.serviceProvider = serviceProvider;
			this.projectFileName = project.GetRoot().FullFileName;
		}

		/// <summary>
		/// Each list must hold distinct paths, because the dictionaries and the store map use Add,
		/// which throws on a duplicate key. If a load throws, the exception leaves this method, and
		/// the stores created so far remain for Dispose.
		/// </summary>
		public void LoadModels(IEnumerable<string> hardwareInfos, IEnumerable<string> datastructures, IEnumerable<string> dataflows)
		{
			this.HardwareInfosFiles = hardwareInfos;
			this.DatastructuresFiles = datastructures;
			this.DataflowsFiles = dataflows;

			foreach (var filename in HardwareInfosFiles)
			{
				if (!File.Exists(filename))
				{
					HardwareInfos.Add(filename, null);
					continue;
				}

				// Load model
				var store = new Store();
				// The store is registered before loading, so Dispose still releases it if
				// LoadModel throws.
				stores.Add(filename, store);

				store.LoadDomainModels(typeof(CoreDesignSurfaceDomainModel), typeof(HardwareDescriptionDomainModel));
				using (var tx = store.TransactionManager.BeginTransaction("Load from File"))
				{
					var model = HardwareDescriptionSerializationHelper.Instance.LoadModel(store, filename, null, null, null);
					tx.Commit();

					HardwareInfos.Add(filename, model);
				}
			}

			// get the datatypes from the hardware info
			IEnumerable<DataType> dataTypes = null;
			// With several hardware descriptions only the first one in the dictionary supplies the
			// data types; with none (or the first one missing), the other models get no data types at all.
			if (HardwareInfos.Count > 0 && HardwareInfos.First().Value != null)
			{
				var hwInfoModel = HardwareInfos.First().Value;
				dataTypes = hwInfoModel.DataTypes;
			}

			foreach (var filename in DatastructuresFiles)
			{
				if (!File.Exists(filename))
				{
					Datastructures.Add(filename, null);
					continue;
				}

				// Load model
				var store = new Store();
				stores.Add(filename, store);

				store.LoadDomainModels(typeof(CoreDesignSurfaceDomainModel), typeof(DatastructuresDomainModel));
				using (var tx = store.TransactionManager.BeginTransaction("Load from File"))
				{
					var model = DatastructuresSerializationHelper.Instance.LoadModel(store, filename, null, null, null);
					tx.Commit();

					Datastructures.Add(filename, model);

					// Add all data types to the store
					if (dataTypes != null)
					{
						foreach (var dataType in dataTypes)
							DataTypeConverter.AddDataType(store, dataType.Name, dataType.CType, dataType.DslType);

						// Only the names are kept: two types named A and B give the array {"A",
						// "B"}.
						model.DataTypes = (from x in dataTypes select x.Name).ToArray();
					}
				}
			}

			foreach (var filename in DataflowsFiles)
			{
				if (!File.Exists(filename))
				{
					Dataflows.Add(filename, null);
					continue;
				}

				// Load model
				var store = new Store();
				stores.Add(filename, store);

				store.LoadDomainModels(typeof(CoreDesignSurfaceDomainModel), typeof(DataFlowDomainModel));
				using (var tx = store.TransactionManager.BeginTransaction("Load from File"))
				{
					var model = DataFlowSerializationHelper.Instance.LoadModel(store, filename, null, null, null);
					tx.Commit();

					Dataflows.Add(filename, model);

					// Add all data types to the store
					if (dataTypes != null)
					{
						// Same registration as for data structures, so every data flow store
						// resolves the same type set.
						foreach (var dataType in dataTypes)
							DataTypeConverter.AddDataType(store, dataType.Name, dataType.CType, dataType.DslType);

						model.DataTypes = (from x in dataTypes select x.Name).ToArray();
					}
				}
			}
		}

		/// <summary>
		/// Rules always run. The detail pass runs only when the caller allows it and the rules
		/// logged nothing.
		/// </summary>
		public void Validate(bool withDetailValidation, out bool projectLevelErrorsDetected)
		{
			// clear all message
			errorListObserver.Clear();

			// perform validation
			foreach (var rule in AllRules())
			{
				// A rule that throws is skipped silently; messages it logged before throwing stay,
				// and later rules still run.
				try
				{
					rule.Validate(HardwareInfos, Datastructures, Dataflows);
				}
				catch
				{
					// do nothing here        
				}
			}

			// Any message counts here, including a missing-file error from FileExist.
			projectLevelErrorsDetected = errorListObserver.Count != 0;

			// start with detail validation
			if (withDetailValidation && !projectLevelErrorsDetected)
				ValidateSingleFilesWithDefaultValidation();

			// write all messages
			errorListObserver.Write();
		}

		private IEnumerable<GlobalValidationRule> AllRules()
		{
			// Rules are found by reflection over this assembly, so adding a concrete
			// GlobalValidationRule subclass registers it; their order follows GetTypes, which the
			// runtime does not guarantee.
			var types = GetType().Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(GlobalValidationRule)) && !t.IsAbstract);
			foreach (var t in types)
			{
				// A rule without a public (string, observer) constructor is skipped without a
				// message.
				var ctor = t.GetConstructor(new Type[] { typeof(string), typeof(GlobalValidationErrorListObserver) });
				if(ctor == null)
					continue;

				// Each enumeration builds fresh rule instances.
				var rule = (GlobalValidationRule)ctor.Invoke(new object[] { projectFileName, errorListObserver });
				yield return rule;
			}
		}

		/// <summary>
		/// Validates each loaded store with the framework controller under the Save category,
		/// reporting into the shared observer.
		/// </summary>
		public void ValidateSingleFilesWithDefaultValidation()
		{
			var rdt = serviceProvider.GetService(typeof(IVsRunningDocumentTable)) as IVsRunningDocumentTable;
			Debug.Assert(rdt != null, "rdt");

			var validator = new VsValidationController(serviceProvider);
			validator.AddObserver(errorListObserver);

			foreach (var kvp in stores)
			{
				// clear message from error list for the specific file
				var docData = rdt.GetDocDataForOpenDocument(kvp.Key) as ModelingDocData;
				// When the file is open in an editor, its existing error list items are cleared,
				// so the editor's earlier entries do not sit beside this run's.
				if(docData != null)
					docData.ClearErrorListItems();

				// validate
				errorListObserver.Filename = kvp.Key;
				validator.Validate(kvp.Value, ValidationCategories.Save);
			}
		}

		public void Dispose()
		{
			foreach (var kvp in stores)
			{
				// Types registered while loading are removed from each store before the store is
				// disposed.
				DataTypeConverter.RemoveDataTypes(kvp.Value);
				kvp.Value.Dispose();
			}

			// After this, the instance cannot be used again: any later LoadModels, Validate or
			// Dispose call fails on the nulled collections.
			stores = null;
            HardwareInfos = null;
            Datastructures = null;
            Dataflows = null;
        }
	}
}
