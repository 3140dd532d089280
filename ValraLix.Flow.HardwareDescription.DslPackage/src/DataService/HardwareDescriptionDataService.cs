/*
 * Finds the one hardware description file in a project and returns its model as a data class.
 * Files ending in .hardwareinfo take priority, and .hardware files are searched only when no
 * .hardwareinfo file exists. The model is taken from the editor's document data when that file is
 * open; otherwise it is read from disk into a new store.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;
using Data = ValraLix.Flow.HardwareDescription.Data;
using ValraLix.Flow.HardwareDescription;
using ValraLix.VsxTools;

namespace ValraLix.Flow.HardwareDescription.DataService
{
    public class HardwareDescriptionDataService
        : IHardwareDescriptionDataService
        , SHardwareDescriptionDataService
    {
        readonly IServiceProvider serviceProvider;

        internal HardwareDescriptionDataService(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Throws WrongNumberOfHardwareDescriptionException when the extension being searched
        /// matches zero files or more than one.
        /// </summary>
        public Data.HardwareDescriptionModelData GetHardwareDescription(IVsHierarchy projectHierarchy)
        {
            var runningDocumentTable = (IVsRunningDocumentTable)serviceProvider.GetService(typeof(IVsRunningDocumentTable));
            System.Diagnostics.Debug.Assert(runningDocumentTable != null, "IVsRunningDocumentTable");

            HierarchyItem result = null;
            int count = 0;
            // Each match overwrites result, so result is only usable after count is checked to be
            // exactly 1.
            foreach (HierarchyItem item in projectHierarchy.FindFileItems(file => file.EndsWith(".hardwareinfo", StringComparison.InvariantCultureIgnoreCase)))
            {
                result = item;
                count++;
            }
            // The fallback runs only when count is 0. With two .hardwareinfo files, count stays 2
            // and .hardware files are never looked at.
            if (count == 0)
            {
                foreach (HierarchyItem item in projectHierarchy.FindFileItems(file => file.EndsWith(".hardware", StringComparison.InvariantCultureIgnoreCase)))
                {
                    result = item;
                    count++;
                }
            }

            if (count != 1)
                throw new WrongNumberOfHardwareDescriptionException(count);

            // An open document is read from memory, so edits that are not yet saved are included
            // in the returned data.
            var hardwareDescriptionDocData = runningDocumentTable.GetDocDataForOpenDocument(result) as HardwareDescriptionDocData;
            HardwareDescriptionModel model;

            if (hardwareDescriptionDocData != null && hardwareDescriptionDocData.RootElement is HardwareDescriptionModel)
                model = (HardwareDescriptionModel)hardwareDescriptionDocData.RootElement;
            else
            {
                // The new store needs both the core design surface and hardware description domain
                // models loaded before LoadModel can create elements in it.
                var store = new Store();
                store.LoadDomainModels(
                    typeof(CoreDesignSurfaceDomainModel),
                    typeof(HardwareDescriptionDomainModel));
                // Store changes require a transaction, and committing it keeps the loaded
                // elements.
                using (var tx = store.TransactionManager.BeginTransaction("Load from File"))
                {
                    model = HardwareDescriptionSerializationHelper.Instance.LoadModel(store, result.FullFileName, null, null, null);
                    tx.Commit();
                }
            }

            System.Diagnostics.Debug.Assert(model != null, "Loaded model should be not null.");

            var modelData = Data.HardwareDescriptionModelLoader.ToDataClass(model);

            return modelData;
        }
    }

}
