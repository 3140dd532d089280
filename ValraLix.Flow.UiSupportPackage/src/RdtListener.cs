/*
 * Receives running document table events, but acts only when a document window is shown for the
 * first time; every other callback returns S_OK and does nothing. It keeps three model kinds
 * mutually exclusive. When a window for one of those kinds first appears, it walks the open
 * documents through the table given to the constructor. If a document of a different exclusive
 * kind is already open, it warns the user and closes the new frame. Several documents of the same
 * kind may be open together.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using ValraLix.VsxTools;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Modeling.Shell;

namespace ValraLix.Flow.UiSupportPackage
{
    /// <summary>
    /// This class listens for running doc table changes
    /// so that we can provide services to the user.
    /// </summary>
    internal class RdtListener : IVsRunningDocTableEvents2, IVsRunningDocTableEvents3, IDisposable
    {
        /// <summary>
        /// GUID strings that become dictionary keys in the constructor; they are matched against
        /// the class ID each DocData reports, not against any frame property.
        /// </summary>
        private const string DataFlowEditorFactoryId = "29bba8ff-8f30-4464-b6b1-0484e3f27bbc";
        private const string DatastructuresEditorFactoryId = "914e7427-f8c6-4815-a0ce-00e1176d798f";
        private const string HardwareDescriptionEditorFactoryId = "640e3c2c-eeb4-429b-9b91-1b3578206b46";

        /// <summary>
        /// Maps each mutually exclusive model class ID to the display name used in the warning
        /// text; it is filled once in the constructor and only read afterwards.
        /// </summary>
        private readonly Dictionary<Guid, string> exclusiveDocData;
        private IVsRunningDocumentTable rdt;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rdt"></param>
        public RdtListener(IVsRunningDocumentTable rdt)
        {            
            this.rdt = rdt;

            this.exclusiveDocData = new Dictionary<Guid, string>();
            exclusiveDocData.Add(new Guid(HardwareDescriptionEditorFactoryId), "Hardware Description Model");
            exclusiveDocData.Add(new Guid(DatastructuresEditorFactoryId), "Datastructures Model");
            exclusiveDocData.Add(new Guid(DataFlowEditorFactoryId), "Data Flow Model");
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Only drops the table reference. The exclusivity check dereferences rdt, so this
            // instance must not receive a first show of an exclusive document after disposal.
            rdt = null;
        }

        public int OnBeforeDocumentWindowShow(uint docCookie, int fFirstShow, IVsWindowFrame pFrame)
        {
            // Only the first showing of a frame is checked, so re-showing an already accepted
            // window never triggers the warning again.
            if (fFirstShow != 1) return VSConstants.S_OK;

            // Get the doc data from the Window Frame.
            object docDataObject;
            pFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out docDataObject);
            DocData docData = docDataObject as DocData;
            // Frames whose document data is not a DocData have no class ID to compare and are let
            // through.
            if (docData == null) return VSConstants.S_OK;

            Guid docDatId = new Guid();
            docData.GetClassID(ref docDatId);
            bool canOpen = true;

            if (exclusiveDocData.ContainsKey(docDatId))
            {

                // find documents which are already open
                foreach (ValraLix.VsxTools.IVsRunningDocumentTableExtensions.RdtInfo doc
                    in rdt.GetDocDataForOpenDocuments())
                {
                    DocData oldDocData = doc.DocData as DocData;
                    if (oldDocData == null) continue;
                    
                    Guid oldDocDatId = new Guid();
                    oldDocData.GetClassID(ref oldDocDatId);

                    // Documents of the same kind never block each other; this also skips the entry
                    // of the document being shown, if the table already lists it.
                    if (oldDocDatId == docDatId) continue;

                    if (exclusiveDocData.ContainsKey(oldDocDatId))
                    {
                        canOpen = false;
                        // One conflicting document is enough, so the scan stops at the first
                        // match.
                        break;
                    }

                }

                if (!canOpen)
                {
                    string type = "";
                    List<string> types = new List<string>();
                    // Example: opening a Data Flow Model while a Hardware Description Model is
                    // open sets type to "Data Flow Model" and puts the two other names into types.
                    // The message therefore lists both other kinds, even though only one of them
                    // is actually open.
                    foreach (KeyValuePair<Guid, string> DocumentType in exclusiveDocData)
                    {
                        if (DocumentType.Key == docDatId)
                            type = DocumentType.Value;
                        else
                            types.Add(DocumentType.Value);
                    }
                    string otherTypes = string.Join(", ",types.ToArray());

                    string msg = string.Format(
                        "You ca't open a {0} while models with another type ({1}) are already "
                        + "opened in the desginer.\n\nPlease close the other models first.",
                        type, otherTypes);

                    System.Windows.Forms.MessageBox.Show(msg,
                        "Opening " + type,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);

                    // close the frame
                    pFrame.CloseFrame((uint)(__FRAMECLOSE.FRAMECLOSE_NoSave | __FRAMECLOSE.FRAMECLOSE_PromptSave));
                }
            }

            // S_OK is returned on every path, including when the frame was closed, so the shell
            // treats the event as handled normally.
            return VSConstants.S_OK;
        }

        public int OnAfterFirstDocumentLock(uint docCookie, uint dwRDTLockType, uint dwReadLocksRemaining, uint dwEditLocksRemaining)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeLastDocumentUnlock(uint docCookie, uint dwRDTLockType, uint dwReadLocksRemaining, uint dwEditLocksRemaining)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterSave(uint docCookie)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterAttributeChange(uint docCookie, uint grfAttribs)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterDocumentWindowHide(uint docCookie, IVsWindowFrame pFrame)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterAttributeChangeEx(uint docCookie, uint grfAttribs, IVsHierarchy pHierOld, uint itemidOld, string pszMkDocumentOld, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeSave(uint docCookie)
        {
            return VSConstants.S_OK;
        }
    }
}
