/*
 * Gathers the functions, records, output events and variables from the .datastruct files of a
 * project into one data object. For each file it takes the model from the open editor document if
 * there is one, and otherwise loads the file from disk into a new store inside a transaction. Each
 * model's elements are then converted by the loader classes and appended, so elements from several
 * files are combined.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Shell.Interop;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using ValraLix.VsxTools;
using Data = ValraLix.Flow.Datastructures.Data;

namespace ValraLix.Flow.Datastructures.DataService
{
	public class DatastructureDataService : IDatastructureDataService, SDatastructureDataService
	{
		readonly IServiceProvider serviceProvider;

		internal DatastructureDataService(IServiceProvider serviceProvider)
		{
			this.serviceProvider = serviceProvider;
		}

		public Data.DatastructureModelData GetAllDatastructures(IVsHierarchy projectHierarchy)
		{
			var docTable = (IVsRunningDocumentTable)serviceProvider.GetService(typeof(IVsRunningDocumentTable));
			Debug.Assert(docTable != null, "IVsRunningDocumentTable");
			var datastructureModels = new List<DatastructureModel>();
			// The match ignores case, so a file such as "Types.DATASTRUCT" is included.
			foreach (var hierarchyItem in projectHierarchy.FindFileItems(file => file.EndsWith(".datastruct", StringComparison.InvariantCultureIgnoreCase)))
			{
				var docData = docTable.GetDocDataForOpenDocument(hierarchyItem) as DatastructuresDocData;
				// An open document's model is used, so its unsaved edits are included.
				if (docData != null && (docData.RootElement is DatastructureModel))
					datastructureModels.Add((DatastructureModel)docData.RootElement);
				else
				{
					var store = new Store();
					// Both domain models must be registered before LoadModel can deserialize
					// elements.
					store.LoadDomainModels(typeof(CoreDesignSurfaceDomainModel), typeof(DatastructuresDomainModel));
					using (Transaction transaction = store.TransactionManager.BeginTransaction("Load from File"))
					{
						DatastructureModel model = DatastructuresSerializationHelper.Instance.LoadModel(store, hierarchyItem.FullFileName, null, null, null);
						transaction.Commit();
						// A file that fails to load gives null and is left out.
						if (model != null)
							datastructureModels.Add(model);
					}
				}
			}
			var all = new Data.DatastructureModelData();
			foreach (var model in datastructureModels)
			{
				model.Functions.ForEach(f => all.Functions.Add(Data.FunctionLoader.ToDataClass(f)));
				model.Records.ForEach(r => all.Records.Add(Data.RecordLoader.ToDataClass(r)));
				model.OutputEvents.ForEach(o => all.OutputEvents.Add(Data.OutputEventLoader.ToDataClass(o)));
				model.Variables.ForEach(v => all.Variables.Add(Data.VariableLoader.ToDataClass(v)));
			}
			return all;
		}

	}
}
