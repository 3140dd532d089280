/*
 * Adds helpers to the Visual Studio running document table that find an open document's data by
 * file name or by hierarchy item, list the open documents, save a project's dirty documents and
 * mark one document dirty. Listing starts with a private iterator that yields document cookies.
 * GetDocumentInfo is called for each cookie, and the result is packed into an RdtInfo that holds
 * the moniker, the hierarchy item and the document data object taken from the native pointer. The
 * save and mark-dirty helpers walk that list. They keep entries whose data implements
 * IVsPersistDocData2 and whose item is valid, then match them by project name or by full file
 * path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace ValraLix.VsxTools {
    public static class IVsRunningDocumentTableExtensions {

        /// <summary>
        /// Read-only snapshot of one table entry, filled only through the constructor.
        /// </summary>
        public struct RdtInfo {

            private string mkDocument;
            private HierarchyItem item;
            private object docData;

            public string MkDocument {
                get {
                    return this.mkDocument;
                }
            }

            public HierarchyItem Item {
                get {
                    return this.item;
                }
            }

            public object DocData {
                get {
                    return this.docData;
                }
            }

            public RdtInfo( string mkdocument, HierarchyItem item, object docData ) {
                this.mkDocument = mkdocument;
                this.item = item;
                this.docData = docData;
            }
        }

        /// <summary>
        /// Gets the document data of an open document.
        /// </summary>
        /// <param name="rdt">The RDT.</param>
        /// <param name="filename">The filename.</param>
        /// <returns>Document data or null if there is no such document</returns>
        public static object GetDocDataForOpenDocument( this IVsRunningDocumentTable rdt, string filename ) {
            IVsHierarchy hierarchy;
            uint itemid;
            uint cookie;
            IntPtr ptrDataDataObject;
            // RDT_NoLock looks the document up without taking a lock, so no unlock call follows;
            // any result other than S_OK gives null.
            int hr = rdt.FindAndLockDocument( (uint)_VSRDTFLAGS.RDT_NoLock, filename, out hierarchy, out itemid, out ptrDataDataObject, out cookie );
            if ( hr != VSConstants.S_OK ) {
                return null;
            } else {
                return System.Runtime.InteropServices.Marshal.GetObjectForIUnknown( ptrDataDataObject );
            }
        }

        public static object GetDocDataForOpenDocument( this IVsRunningDocumentTable rdt, HierarchyItem item ) {
            uint locks, docopendinprojectVsitemid;
            string filename;
            IVsHierarchy docopendinprojectVshierarchy;
            IntPtr ptrDocData;
            // Linear scan of every cookie: the first entry whose hierarchy and item id both equal
            // the item's wins, and if none match the result is null.
            foreach ( uint testCookie in rdt.GetItems() ) {
                // The first three outputs all go into the same locks variable and are not read;
                // only the hierarchy, item id and data pointer matter.
                rdt.GetDocumentInfo( testCookie, out locks, out locks, out locks, out filename, out docopendinprojectVshierarchy, out docopendinprojectVsitemid, out ptrDocData );
                if ( docopendinprojectVshierarchy == item.VsHierarchy && docopendinprojectVsitemid == item.ItemId ) {
                    return System.Runtime.InteropServices.Marshal.GetObjectForIUnknown( ptrDocData );
                }
            }

            return null;
        }

        /// <summary>
        /// Iterator method, so each entry is read from the table only when the caller advances the
        /// enumeration.
        /// </summary>
        public static IEnumerable<RdtInfo> GetDocDataForOpenDocuments( this IVsRunningDocumentTable rdt ) {
            foreach ( uint cookie in rdt.GetItems() ) {
                uint ptrDocDataObject, dwLockType, dwReadLocks;
                string filename;
                IVsHierarchy ppHierarchy;
                uint pItemid;
                IntPtr ptrDocData;
                rdt.GetDocumentInfo( cookie, out dwLockType, out dwReadLocks, out ptrDocDataObject, out filename, out ppHierarchy, out pItemid, out ptrDocData );
                yield return new RdtInfo( filename, new HierarchyItem( ppHierarchy, pItemid ), System.Runtime.InteropServices.Marshal.GetObjectForIUnknown( ptrDocData ) );
            }
        }

        /// <summary>
        /// Gets the running document table items.
        /// </summary>
        /// <param name="rdt">The IVsRunningDocumentTable instance.</param>
        /// <returns>All docement cookies</returns>
        private static IEnumerable<uint> GetItems( this IVsRunningDocumentTable rdt ) {
            IEnumRunningDocuments enumRdt;
            rdt.GetRunningDocumentsEnum( out enumRdt );
            // A one-element buffer takes one cookie per Next call. fetched starts at 1 so the loop
            // is entered, and the loop stops once Next reports that it fetched nothing.
            uint[] docCookies = new uint[ 1 ];
            uint fetched = 1;
            while ( fetched > 0 ) {
                enumRdt.Next( 1, docCookies, out fetched );
                if ( fetched == 0 ) {
                    break;
                }
                yield return docCookies[ 0 ];
            }
        }

        /// <summary>
        /// Saves all open documents from project.
        /// </summary>
        /// <param name="rdt">The IVsRunningDocumentTable.</param>
        /// <param name="project">The project.</param>
        /// <param name="silent">if set to <c>true</c> [do not show save "message box"].</param>
        public static void SaveAllDocumentsFromProject( this IVsRunningDocumentTable rdt, Project project, bool silent ) {
            // Silent mode saves the document itself without the normal save prompts.
            VSSAVEFLAGS saveFlags = silent ? VSSAVEFLAGS.VSSAVE_SilentSave : VSSAVEFLAGS.VSSAVE_Save;
            // Only dirty documents whose owning project matches are saved; entries without
            // persistable data or with an invalid item are skipped.
            foreach ( RdtInfo testItem in rdt.GetDocDataForOpenDocuments() ) {
                IVsPersistDocData2 pdd = testItem.DocData as IVsPersistDocData2;
                if ( pdd == null ) {
                    continue;
                }

                var hierarchyItem = testItem.Item;
                if ( !hierarchyItem.IsValid ) {
                    continue;
                }

                // The owner is found by the name of the hierarchy root, which is compared with
                // project.Name while ignoring case, so two projects with the same name would both
                // match.
                string docOwnerProjectName = hierarchyItem.GetRoot().Name;

                if ( !docOwnerProjectName.Equals( project.Name, StringComparison.InvariantCultureIgnoreCase ) ) {
                    continue;
                }

                int pfDocDataIsDirty; // is dirty is true ( == 1 )
                pdd.IsDocDataDirty( out pfDocDataIsDirty );

                if ( pfDocDataIsDirty == 1 ) {
                    string document;
                    int canceled;
                    // The returned name and the cancel flag are not checked, so the loop goes on
                    // to the next document whatever the outcome.
                    pdd.SaveDocData( saveFlags, out document, out canceled );
                }

            }

            // After the documents are saved, the project itself is saved if it reports unsaved
            // changes.
            if ( project.IsDirty ) {
                project.Save( null );
            }


        }

        public static void MarkDocumentAsDirty( this IVsRunningDocumentTable rdt, EnvDTE.Document document) {
            foreach ( RdtInfo testItem in rdt.GetDocDataForOpenDocuments() ) {
                IVsPersistDocData2 pdd = testItem.DocData as IVsPersistDocData2;
                if ( pdd == null ) {
                    continue;
                }

                var hierarchyItem = testItem.Item;
                if ( !hierarchyItem.IsValid ) {
                    continue;
                }

                // Matches on the full path, ordinal and ignoring case.
                if ( !string.Equals( hierarchyItem.FullFileName, document.FullName, StringComparison.OrdinalIgnoreCase ) ) {
                    continue;
                }

                pdd.SetDocDataDirty( 1 );
                // Stops at the first match, so only one entry is marked dirty even if several
                // share the path.
                break;
            } 
        }
    }
}
