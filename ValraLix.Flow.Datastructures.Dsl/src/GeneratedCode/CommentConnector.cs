using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// Connector for comments.
	/// </summary>
	[DomainObjectId("0f65db87-f7b6-42f4-ad01-efdaaae74b90")]
	[CLSCompliant(true)]
	[DomainModelOwner(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[DisplayNameResource("ValraLix.Flow.Datastructures.CommentConnector.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.Datastructures.CommentConnector.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	public class CommentConnector : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape
	{
		#region Constructor, domain properties

		#region Static domain class Id
		/// <summary>
		/// Domain class Id for CommentConnector.
		/// </summary>
		public static readonly new System.Guid DomainClassId = new System.Guid(0x0f65db87, 0xf7b6, 0x42f4, 0xad, 0x01, 0xef, 0xda, 0xaa, 0xe7, 0x4b, 0x90);
		#endregion

		#region Constructor
		/// <summary>
		/// CommentConnector domain class constructor.
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once element has been created.  If there are any duplicates in the list, the last one is used.</param>
		public CommentConnector(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}
		/// <summary>
		/// CommentConnector domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once element has been created.  If there are any duplicates in the list, the last one is used.</param>
		public CommentConnector(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base (partition, propertyAssignments)
		{
		}
		#endregion

		#endregion

		#region Style Set Overrides

		#region Styles
		/// <summary>
		/// StyleSet for this shape type.  For performance reasons, this is shared with all shapes of the same type.
		/// </summary>
		private static StyleSet classStyleSet;

		/// <summary>
		/// Assign our class StyleSet to the DiagramClassStyleSet property.
		/// </summary>
		protected override StyleSet ClassStyleSet
		{
			get
			{
				// The style set is static and built once on first access, so every
				// CommentConnector shares it; a change made in InitializeResources shows only on
				// shapes created after a restart.
				if(classStyleSet == null)
				{
					// CreateClassStyleSet ends by calling InitializeResources, which is where the
					// comment connector's colours and line width are applied.
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion

		#region
		/// <summary>
		/// A collection of shape fields for this custom shape.
		/// </summary>
		private static System.Collections.Generic.IList<ShapeField> shapeFields;

		/// <summary>
		/// Override method to return a list of ShapeField objects, which
		/// defines the list of text fields to appear on this shape.
		/// </summary>
		/// <returns>List of ShapeField objects</returns>
		public override System.Collections.Generic.IList<ShapeField> ShapeFields
		{
			get
			{
				// The list is static, so it is built once per AppDomain by whichever instance
				// reads it first and then shared by all connectors.
				if (shapeFields == null)
				{
					// Call the base class to populate our static shape fields list.
					shapeFields = base.CreateShapeFields();
				}

				return shapeFields;
			}
		}
		#endregion

		#region Decorators
		/// <summary>
		/// A collection of decorators for this custom shape.
		/// </summary>
		private static System.Collections.Generic.IList<Decorator> decorators;

		/// <summary>
		/// Provides a hook to notify our customizations when all decorators are initialized.
		/// </summary>
		public static event EventHandler DecoratorsInitialized;

		/// <summary>
		/// Override method to return a list of Decorator objects, which
		/// defines the list of decorators to appear on this shape.
		/// </summary>
		/// <returns>List of Decorator objects</returns>
		public override System.Collections.Generic.IList<Decorator> Decorators
		{
			get
			{
				// The decorator list is static and built only once, so DecoratorsInitialized fires
				// at most once per AppDomain; a handler attached after the first read never runs.
				if (decorators == null)
				{
					// Call the base class to populate our static decorator list.
					decorators = base.CreateDecorators();

					if (DecoratorsInitialized != null)
					{
						// The sender is whichever instance triggered the build, not a particular
						// connector, so handlers should treat the event as type-wide.
						DecoratorsInitialized(this, EventArgs.Empty);
					}
				}

				return decorators;
			}
		}

		/// <summary>
		/// Gets the Decorator object that matches the decorator name
		/// that is passed in.
		/// </summary>
		/// <param name="decoratorName">The name of the decorator to return.</param>
		/// <returns>Decorator object</returns>
		public static Decorator FindCommentConnectorDecorator(string decoratorName)
		{
			// Before any instance has read Decorators the static list is still null, so lookups
			// return null rather than forcing the list to be built.
			if (decorators == null)
			{
				return null;
			}
			return FindDecorator(decorators, decoratorName);
		}
		#endregion

		/// <summary>
		/// Initialize the styles for this shape.
		/// </summary>
		/// <param name="classStyleSet">Defines custom class styles for this shape.</param>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);

			// One PenSettings object is reused: the width set next is applied to ConnectionLine
			// together with the colour already set, so the line gets both the colour and a 0.025
			// width.
			PenSettings penSettings = new PenSettings();

			// Set the background color of ConnectionLineDecorator (decorator at ends of connection line).
			penSettings.Color = System.Drawing.Color.FromArgb(255, 255, 224, 192);
			classStyleSet.OverridePen(DiagramPens.ConnectionLineDecorator, penSettings);

			// Set the width of ConnectionLine (connection line).
			penSettings.Width = 0.025f;
			classStyleSet.OverridePen(DiagramPens.ConnectionLine, penSettings);

			BrushSettings brushSettings = new BrushSettings();

			// Set the background color of ConnectionLineDecorator
			// (decorator at ends of connection line).
			brushSettings.Color = System.Drawing.Color.FromArgb(255, 255, 224, 192);
			classStyleSet.OverrideBrush(DiagramBrushes.ConnectionLineDecorator, brushSettings);
		}
		#endregion

		#region Routing Style override
		/// <summary>
		/// Override the default routing style so that connections to/from this
		/// shape type use Rectilinear routing.
		/// </summary>
		[CLSCompliant(false)]
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.GraphObject.VGRoutingStyle DefaultRoutingStyle
		{
			get
			{
				// The summary above mentions Rectilinear, but the value returned here is
				// VGRouteStraight, so comment links are drawn as straight lines.
				return global::Microsoft.VisualStudio.Modeling.Diagrams.GraphObject.VGRoutingStyle.VGRouteStraight;
			}
		}
		#endregion

	}

}
