/*
 * Registers the hardware description designer with Visual Studio and starts it up. The attributes
 * register the package itself and an editor factory for .hardware files. They also register a
 * .diagram file nested as a dependent of each .hardware file in two project systems, a
 * single-instance explorer tool window tabbed on the right beside Solution Explorer, with its
 * visibility tied to a UI context, and a static toolbox tab with seven tools. At load, Initialize
 * registers the editor factory, creates the toolbox helper, sets up the command set and the
 * explorer window, and then sets up the dynamic toolbox. Both toolbox overrides hand every request
 * straight to the helper, so it has to exist before either is called.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ValraLix.Flow.HardwareDescription
{
    #region Package registration
    /// <summary>This attribute registers the designer package with the shell.</summary>
    [ComVisible(true)]
    [PackageRegistration(UseManagedResourcesOnly = true, RegisterUsing = RegistrationMethod.CodeBase)]
    [Microsoft.VisualStudio.Modeling.Shell.ProvideBindingPath]
    [Microsoft.VisualStudio.Modeling.Shell.ProvideXmlEditorChooserBlockSxSWithXmlEditorAttribute("HardwareDescription", typeof(HardwareDescriptionEditorFactory))]
    [RegisterAsDslToolsEditor]
    [ProvideToolWindow(typeof(HardwareDescriptionExplorerToolWindow), MultiInstances = false, Style = VsDockStyle.Tabbed, Orientation = ToolWindowOrientation.Right, Window = EnvDTE.Constants.vsWindowKindSolutionExplorer)]
    [ProvideEditorFactory(typeof(HardwareDescriptionEditorFactory), 103, TrustLevel = __VSEDITORTRUSTLEVEL.ETL_AlwaysTrusted)]
    [ProvideEditorExtension(typeof(HardwareDescriptionEditorFactory), ".hardware", 0x52)]
    [Microsoft.VisualStudio.Modeling.Shell.ProvideRelatedFileAttribute(".hardware", ".diagram", ProjectSystem = @"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", FileOptions = RelatedFileType.IsDependentFile)]
    [Microsoft.VisualStudio.Modeling.Shell.ProvideRelatedFileAttribute(".hardware", ".diagram", ProjectSystem = @"{F184B08F-C81C-45F6-A57F-5ABD9991F28F}", FileOptions = RelatedFileType.IsDependentFile)]
    [DefaultRegistryRoot(@"Software\Microsoft\VisualStudio\10.0")]


    [ProvideToolWindowVisibility(typeof(HardwareDescriptionExplorerToolWindow), "640e3c2c-eeb4-429b-9b91-1b3578206b46")]
    
    #region Toolbox initialization attributes

    // Registers the toolbox tab of the designer.
    [ProvideStaticToolboxGroup("@HardwareDescriptionToolboxTab;ValraLix.Flow.HardwareDescription.Dsl.dll", "ValraLix.Flow.HardwareDescription.HardwareDescriptionToolboxTab")]


    // Registers the Variable tool.
    [ProvideStaticToolboxItem("ValraLix.Flow.HardwareDescription.HardwareDescriptionToolboxTab", "@VariableToolboxItem;ValraLix.Flow.HardwareDescription.Dsl.dll",
        "ValraLix.Flow.HardwareDescription.VariableToolboxItem", @"CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
        "Variable", "@VariableToolboxBitmap;ValraLix.Flow.HardwareDescription.Dsl.dll", 16711935)]

    // Registers the Input tool.
    [ProvideStaticToolboxItem("ValraLix.Flow.HardwareDescription.HardwareDescriptionToolboxTab", "@InputToolboxItem;ValraLix.Flow.HardwareDescription.Dsl.dll",
        "ValraLix.Flow.HardwareDescription.InputToolboxItem", @"CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
        "Input", "@InputToolboxBitmap;ValraLix.Flow.HardwareDescription.Dsl.dll", 16711935)]

    // Registers the Output tool.
    [ProvideStaticToolboxItem("ValraLix.Flow.HardwareDescription.HardwareDescriptionToolboxTab", "@OutputToolboxItem;ValraLix.Flow.HardwareDescription.Dsl.dll",
        "ValraLix.Flow.HardwareDescription.OutputToolboxItem", @"CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
        "Output", "@OutputToolboxBitmap;ValraLix.Flow.HardwareDescription.Dsl.dll", 16711935)]

    // Registers the Event tool.
    [ProvideStaticToolboxItem("ValraLix.Flow.HardwareDescription.HardwareDescriptionToolboxTab", "@EventToolboxItem;ValraLix.Flow.HardwareDescription.Dsl.dll",
        "ValraLix.Flow.HardwareDescription.EventToolboxItem", @"CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
        "Event", "@EventToolboxBitmap;ValraLix.Flow.HardwareDescription.Dsl.dll", 16711935)]

    // Registers the EnableableRelationship tool.
    [ProvideStaticToolboxItem("ValraLix.Flow.HardwareDescription.HardwareDescriptionToolboxTab", "@EnableableRelationshipToolboxItem;ValraLix.Flow.HardwareDescription.Dsl.dll",
        "ValraLix.Flow.HardwareDescription.EnableableRelationshipToolboxItem", @"CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
        "EnableableRelationship", "@EnableableRelationshipToolboxBitmap;ValraLix.Flow.HardwareDescription.Dsl.dll", 16711935)]

    // Registers the Comment tool.
    [ProvideStaticToolboxItem("ValraLix.Flow.HardwareDescription.HardwareDescriptionToolboxTab", "@CommentToolboxItem;ValraLix.Flow.HardwareDescription.Dsl.dll",
        "ValraLix.Flow.HardwareDescription.CommentToolboxItem", @"CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
        "Comment", "@CommentToolboxBitmap;ValraLix.Flow.HardwareDescription.Dsl.dll", 16711935)]

    // Registers the CommentConnector tool.
    [ProvideStaticToolboxItem("ValraLix.Flow.HardwareDescription.HardwareDescriptionToolboxTab", "@CommentConnectorToolboxItem;ValraLix.Flow.HardwareDescription.Dsl.dll",
        "ValraLix.Flow.HardwareDescription.CommentConnectorToolboxItem", @"CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
        "CommentConnector", "@CommentConnectorToolboxBitmap;ValraLix.Flow.HardwareDescription.Dsl.dll", 16711935)]

    #endregion

    #endregion

    /// <summary>The package manages the lifetime of the Domain Model.</summary>
    internal abstract class HardwareDescriptionPackageBase : ModelingPackage
    {
        /// <summary>Stores the object that creates toolbox items.</summary>
        protected HardwareDescriptionToolboxHelper toolboxHelper;

        #region Package overrides

        /// <summary>Performs the windowed initialization of the package.</summary>
        protected override void Initialize()
        {
            // The base initialization runs before anything in this method is registered or
            // created.
            base.Initialize();
            // The factory is given this package and is registered before anything else is added.
            RegisterEditorFactory(new HardwareDescriptionEditorFactory(this));
            // Must be set before SetupDynamicToolbox and before the shell asks for toolbox items;
            // in release builds Debug.Assert is compiled out, so a missing helper would surface
            // only as a NullReferenceException in the toolbox overrides.
            this.toolboxHelper = new HardwareDescriptionToolboxHelper(this);

            // The command set is held only in a local variable and is initialized right away.
            HardwareDescriptionCommandSet commandSet = new HardwareDescriptionCommandSet(this);
            commandSet.Initialize();
            // Creates the explorer tool window that the attributes above register as
            // single-instance.
            AddToolWindow(typeof(HardwareDescriptionExplorerToolWindow));
            // Runs last, after the toolbox helper exists.
            SetupDynamicToolbox();
        }

        /// <summary>
        /// Gets any toolbox items for the current designer.
        /// </summary>
        /// <returns>List of toolbox items.</returns>
        protected override IList<ModelingToolboxItem> CreateToolboxItems()
        {
            try
            {
                // The assert fires only in debug builds.
                Debug.Assert(this.toolboxHelper != null, "Toolbox helper is not initialized");
                return this.toolboxHelper.CreateToolboxItems();
            }
            catch (Exception x)
            {
                // In debug builds the failure dialog shows the full exception text first; throw
                // then rethrows the same exception with its stack, so the caller still sees the
                // failure.
                Debug.Fail("Exception thrown during toolbox item creation.  This may result in Package Load Failure:\r\n\r\n" + x.ToString());
                throw;
            }
        }

        /// <summary>Get a ModelingToolboxItem by ID and data format in order to perform the drag/drop operation.</summary>
        /// <param name="itemId">ID of the toolbox item from which the data-object is created.</param>
        /// <param name="format">The requested data format.</param>
        /// <returns>The actual item that gets returned in the drop point.</returns>
        protected override object GetToolboxItemData(string itemId, DataFormats.Format format)
        {
            Debug.Assert(this.toolboxHelper != null, "Toolbox helper is not initialized");
            // The shell passes the tool id and the requested clipboard format, and the helper
            // builds the data object for that pair; for example, the Variable tool's id yields the
            // data dropped for a Variable element.
            return this.toolboxHelper.GetToolboxItemData(itemId, format);
        }
        #endregion

    }
}
