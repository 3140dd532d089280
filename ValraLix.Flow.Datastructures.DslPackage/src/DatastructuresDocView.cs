/*
 * After the base view has loaded the diagram, LoadView finds this document's project hierarchy
 * item and asks the hardware description data service for that project's hardware description. It
 * registers each data type found there with the store's type converter and copies the type names
 * onto the root model. If the base load fails, none of this runs. A
 * WrongNumberOfHardwareDescriptionException leaves the types unregistered, but the view still
 * counts as loaded.
 */
using System;
using Microsoft.VisualStudio.Modeling.Shell;
using ValraLix.Flow.HardwareDescription.DataService;
using ValraLix.Flow.HardwareDescription.Data;
using ValraLix.Flow.Datastructures;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.VisualStudio.Shell.Interop;
using ValraLix.VsxTools;
using ValraLix.Flow.DataTypes;

namespace ValraLix.Flow.Datastructures
{
	internal class DatastructuresDocView : DatastructuresDocViewBase
	{
        
		public DatastructuresDocView (ModelingDocData docData, IServiceProvider serviceProvider) : base(docData, serviceProvider)
		{
		}
		protected override bool LoadView ()
		{
            bool loaded = base.LoadView();

            // The hardware types are applied only when the base view has set up the diagram;
            // otherwise the base result is returned as is.
            if (loaded)
            {
                HierarchyItem item = this.GetHierarchyItem();
                IHardwareDescriptionDataService dataService = GetService(typeof(SHardwareDescriptionDataService)) as IHardwareDescriptionDataService;
                Debug.Assert(dataService != null, "IHardwareDescriptionDataService");

                try
                {
                    HardwareDescriptionModelData modelData = dataService.GetHardwareDescription(item.VsHierarchy);

                    foreach (DataTypeData thisType in modelData.DataTypes)
                    {
                        // Each type is added to this document's store under its Name, with its
                        // CType and DslType.
                        DataTypeConverter.AddDataType(DocData.Store, thisType.Name, thisType.CType, thisType.DslType);
                    }

                    DatastructureModel model = (DatastructureModel)DocData.RootElement;
                    // Replaces the model's list with the names alone, in the order given; for
                    // example, types named A and B yield {"A", "B"}.
                    model.DataTypes = modelData.DataTypes.Select(x => x.Name).ToArray();
                }
                catch (WrongNumberOfHardwareDescriptionException)
                {
                    // this happens, if this diagram is not part of the project 
                    // or if there is no hardware description document part of the project
                    // simply ignore this here
                }
            }

            return loaded;
		}

        /// <summary>
        /// Scans the running document table for the entry whose doc data is this view's; the first
        /// match wins, and null is returned if none matches.
        /// </summary>
        private HierarchyItem GetHierarchyItem()
        {
            IVsRunningDocumentTable docTable = GetService(typeof(IVsRunningDocumentTable)) as IVsRunningDocumentTable;
            Debug.Assert(docTable != null, "IVsRunningDocumentTable");

            IEnumerable<IVsRunningDocumentTableExtensions.RdtInfo> docData = docTable.GetDocDataForOpenDocuments();

            HierarchyItem result = null;
            foreach (IVsRunningDocumentTableExtensions.RdtInfo item in docData)
            {
                if (item.DocData == this.DocData)
                {
                    result = item.Item;
                    break;
                }
            }

            return result;
        }
    }
}
