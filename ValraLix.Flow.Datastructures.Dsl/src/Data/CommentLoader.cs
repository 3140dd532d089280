using System;
using System.Linq;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Shell.Interop;
namespace ValraLix.Flow.Datastructures.Data
{
/// <summary>
/// Transformation from domain object to a data object and back.
/// </summary>
	[CLSCompliant(true)]
	public static class CommentLoader
	{
		/// <summary>
		/// Copies properties and relationships from a CommentData object to a Comment.
		/// </summary>
		/// <param name="dataclass">Source data object</param>
		/// <param name="domainclass">Destination domain class instance</param>
		/// <seealso cref="ToDataClass(Comment)">Comment.ToDataClass</seealso>
		public static void ToDomainClass(this CommentData dataclass, global::ValraLix.Flow.Datastructures.Comment domainclass)
		{
			// Only the text is copied: a comment has no base-class loader and no child elements.
			domainclass.Text = dataclass.Text;
		}
		/// <summary>
		/// Copies properties and relationships from PartitionElement data object to a Comment.
		/// </summary>
		/// <param name="dataclass">Source data object</param>
		/// <param name="partition">Destination partition</param>
		/// <seealso cref="ToDataClass(Comment)">Comment.ToDataClass</seealso>
		public static global::ValraLix.Flow.Datastructures.Comment ToDomainClass(this CommentData dataclass, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The instance starts as null, so the check always passes and a new Comment is always
			// created.
			global::ValraLix.Flow.Datastructures.Comment instance = null;
			if (instance == null)
			{
				instance = new global::ValraLix.Flow.Datastructures.Comment(partition);
				// The text is set after construction, once the comment already belongs to the
				// partition.
				dataclass.ToDomainClass(instance);
			}
			return instance;
		}
		/// <summary>
		/// Transformation of the data graph for this data class into an instance of the domain class graph.
		/// </summary>
		/// <param name="domainclass">Comment instance</param>
		/// <returns>New data object graph</returns>
		/// <seealso cref="ToDomainClass(CommentData)">CommentData.ToDomainClass</seealso>
		public static CommentData ToDataClass(this global::ValraLix.Flow.Datastructures.Comment domainclass)
		{
			// The null check always passes, so each call returns a new CommentData.
			CommentData dataclass = null;
			if (dataclass == null)
			{
				dataclass = new CommentData();
				domainclass.ToDataClass(dataclass);
			}
			return dataclass;
		}
		#region Support
		/// <summary>
		/// Copies properties and relationships from a Comment to a CommentData object.
		/// </summary>
		/// <param name="domainclass">Source domain class instance</param>
		/// <param name="dataclass">Destination data object</param>
		/// <seealso cref="ToDomainClass(CommentData)">CommentData.ToDomainClass</seealso>
		public static void ToDataClass(this global::ValraLix.Flow.Datastructures.Comment domainclass, CommentData dataclass)
		{
			// The text is the comment's only value; nothing else is carried into the data object.
			dataclass.Text = domainclass.Text;
		}
		#endregion
	}
}
