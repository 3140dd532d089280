using System;
using System.Collections;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.Datastructures
{
	///<summary>
	/// Represents a ModelExplorerTreeContainer.
	/// This implementation can be overridden and you can edit the replacement implementation in the
	/// ...ExplorerExtension folder. For more information see http://go.microsoft.com/fwlink/?LinkID=131412.
	///</summary>
	internal abstract class DatastructuresExplorerBase : ModelExplorerTreeContainer
	{
		/// <summary>
		/// Constructor
		/// </summary>
		protected DatastructuresExplorerBase(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
			// Each element class gets its own explorer icon from the resources; the false argument
			// is passed the same for all classes.
			var resources = DatastructuresDomainModel.SingletonResourceManager;
			this.AddExplorerNodeCustomSetting(Variable.DomainClassId, ImageHelper.GetImage(resources.GetObject("VariableExplorerImage")), false);
			this.AddExplorerNodeCustomSetting(Function.DomainClassId, ImageHelper.GetImage(resources.GetObject("FunctionExplorerImage")), false);
			this.AddExplorerNodeCustomSetting(Record.DomainClassId, ImageHelper.GetImage(resources.GetObject("RecordExplorerImage")), false);
			this.AddExplorerNodeCustomSetting(OutputEvent.DomainClassId, ImageHelper.GetImage(resources.GetObject("OutputEventExplorerImage")), false);
			this.AddExplorerNodeCustomSetting(Comment.DomainClassId, ImageHelper.GetImage(resources.GetObject("CommentExplorerImage")), false);
			this.AddExplorerNodeCustomSetting(FieldBase.DomainClassId, ImageHelper.GetImage(resources.GetObject("FieldBaseExplorerImage")), false);
			this.AddExplorerNodeCustomSetting(DatastructureModel.DomainClassId, ImageHelper.GetImage(resources.GetObject("DatastructureModelExplorerImage")), false);
		}

		///<summary>
		/// Creates the version of the ElementVisitor to use
		///</summary>
		///<returns></returns>
		protected override IElementVisitor CreateElementVisitor()
		{
			return new ExplorerElementVisitor(this);
		}

		/// <summary>
		/// Provides the ContextMenu for the ModelExplorer nodes
		/// </summary>
		protected override CommandID ContextMenuCommandId
		{
			get { return Constants.DatastructuresExplorerMenu; }
		}

		/// <summary>
		/// Provides the class of the model root
		/// </summary>
		protected override Guid RootElementDomainClassId
		{
			get { return DatastructureModel.DomainClassId; }
		}

		/// <summary>
		/// Finds all root modelElements that must be shown in the explorer
		/// </summary>
		/// <param name="store">Store to search for root elements</param>
		/// <returns>Collection of classes of the ModelElement derived class</returns>
		protected override IList FindRootElements(Store store)
		{
			// Every DatastructureModel in the store is a root node, so a store with several models
			// shows several roots.
			return store.ElementDirectory.FindElements(this.RootElementDomainClassId);
		}
	}

	internal class DatastructuresExplorer : DatastructuresExplorerBase
	{
		public DatastructuresExplorer(IServiceProvider serviceProvider) : base(serviceProvider) { }
	}
}
