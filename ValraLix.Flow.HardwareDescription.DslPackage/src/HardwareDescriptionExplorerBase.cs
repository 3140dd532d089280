/*
 * Base Model Explorer container for the hardware description designer. Its constructor registers
 * an explorer icon for each of twelve domain classes, read from the domain model's shared resource
 * manager. Its overrides tell the explorer tree which visitor builds the nodes, which context menu
 * to open and which domain class is the root. FindRootElements then supplies every store element
 * of that root class to the tree. HardwareDescriptionExplorer derives from this class to add its
 * delete command handling.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Base class for explorer support.
	/// </summary>
	abstract internal class HardwareDescriptionExplorerBase : ModelExplorerTreeContainer
	{
		#region Constructors
		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="serviceProvider">Service provider.</param>
		protected HardwareDescriptionExplorerBase(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
			// Adding custom icon settings
			System.Resources.ResourceManager resourceManager = HardwareDescriptionDomainModel.SingletonResourceManager;
			
			// Each call pairs a domain class id with an image looked up by a string key of the
			// form class name plus ExplorerImage. A key that matches no resource entry is not
			// detected at compile time.
			AddExplorerNodeCustomSetting(Event.DomainClassId, ImageHelper.GetImage(resourceManager.GetObject("EventExplorerImage")), false);

			AddExplorerNodeCustomSetting(Variable.DomainClassId, ImageHelper.GetImage(resourceManager.GetObject("VariableExplorerImage")), false);

			AddExplorerNodeCustomSetting(Output.DomainClassId, ImageHelper.GetImage(resourceManager.GetObject("OutputExplorerImage")), false);
			
			AddExplorerNodeCustomSetting(Input.DomainClassId, ImageHelper.GetImage(resourceManager.GetObject("InputExplorerImage")), false);
			
			AddExplorerNodeCustomSetting(DataType.DomainClassId, ImageHelper.GetImage(resourceManager.GetObject("DataTypeExplorerImage")), false);
			
			AddExplorerNodeCustomSetting(Comment.DomainClassId, ImageHelper.GetImage(resourceManager.GetObject("CommentExplorerImage")), false);
			
			AddExplorerNodeCustomSetting(EnableableFieldBase.DomainClassId, ImageHelper.GetImage(resourceManager.GetObject("EnableableFieldBaseExplorerImage")), false);
			
			AddExplorerNodeCustomSetting(EventField.DomainClassId, ImageHelper.GetImage(resourceManager.GetObject("EventFieldExplorerImage")), false);
			
			AddExplorerNodeCustomSetting(Parameter.DomainClassId, ImageHelper.GetImage(resourceManager.GetObject("ParameterExplorerImage")), false);
			
			AddExplorerNodeCustomSetting(HardwareDescriptionModel.DomainClassId, ImageHelper.GetImage(resourceManager.GetObject("HardwareDescriptionModelExplorerImage")), false);
			
			AddExplorerNodeCustomSetting(HardwarePlatform.DomainClassId, ImageHelper.GetImage(resourceManager.GetObject("HardwarePlatformExplorerImage")), false);
			
			AddExplorerNodeCustomSetting(DriverPlatform.DomainClassId, ImageHelper.GetImage(resourceManager.GetObject("DriverPlatformExplorerImage")), false);
		}
		#endregion
		#region Protected methods
		/// <summary>
		/// Creates the element visitor.
		/// </summary>
		/// <returns>New element visitor.</returns>
		protected override IElementVisitor CreateElementVisitor()
		{
			// Passes this container to the visitor so that it can reach the explorer it walks the
			// model for.
			return new ExplorerElementVisitor(this);
		}
		/// <summary>
		/// Gets the context menu command ID.
		/// </summary>
		/// <value>ID.</value>
		protected override CommandID ContextMenuCommandId
		{
			get
			{
				// Command id of the explorer's context menu, taken from the Constants class of
				// this namespace.
				return ValraLix.Flow.HardwareDescription.Constants.HardwareDescriptionExplorerMenu;
			}
		}
		/// <summary>
		/// Gets the root element domain class id.
		/// </summary>
		/// <value>ID.</value>
		protected override Guid RootElementDomainClassId
		{
			get
			{
				// HardwareDescriptionModel is the root class. FindRootElements reads this id
				// through the property, so changing it here also changes which elements become
				// roots.
				return HardwareDescriptionModel.DomainClassId;
			}
		}
		/// <summary>
		/// Find all root elements.
		/// </summary>
		/// <param name="store">Store.</param>
		/// <returns>List of elements.</returns>
		protected override IList FindRootElements(Store store)
		{
			// Returns every element in the store of the root class. For example, a store holding
			// two HardwareDescriptionModel instances yields two roots, and a store holding none
			// yields none.
			return store.ElementDirectory.FindElements(this.RootElementDomainClassId);
		}
		#endregion
	}
}
