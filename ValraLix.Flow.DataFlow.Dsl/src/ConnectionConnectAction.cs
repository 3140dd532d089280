using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Defines ConnectAction for connections
	/// </summary>
	internal class ConnectionConnectAction : ConnectAction
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ConnectionConnectAction"/> class.
		/// </summary>
		/// <param name = "diagram">The diagram that owns this ConnectAction.</param>
		public ConnectionConnectAction(Diagram diagram)
			: base(diagram, true)
		{
		}
		
		/// <summary>
		/// GetCursor is overridden to provide a domain-specific cursor when the UI is in connecting mode
		/// and the current mouse position is over the diagram.
		/// </summary>
		/// <param name="currentCursor">The default feedback cursor chosen by the framework.</param>
		/// <param name="diagramClientView">The DiagramClientView containing the mouse.</param>
		/// <param name="mousePosition">The current mouse position in diagram space coordinates.</param>
		/// <returns>The feedback cursor shown to the user when the UI is in connecting mode</returns>
		public override Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition)
		{
			// Only before a drag starts is the hovered shape checked as a source; once the
			// framework has already refused with Cursors.No, no hit test is done and the base
			// cursor is returned.
			if (this.MouseDownHitShape == null && currentCursor != Cursors.No)
			{
				// We're in a potentially connectable state; check to see if we can create
				// a valid connection.
				DiagramHitTestInfo hitInfo = new DiagramHitTestInfo(diagramClientView);
				Diagram.DoHitTest(mousePosition, hitInfo);
				
				ShapeElement sourceShapeElement = hitInfo.HitDiagramItem.Shape;
				// Only the first connection type is checked, with no target, to decide whether a
				// drag may start from the hovered shape.
				ConnectionType connectionType = GetConnectionTypes(sourceShapeElement, null)[0];
				string warning = string.Empty;
				
				if (!connectionType.CanCreateConnection(sourceShapeElement, null, ref warning))
				{
					// warning is a string resource, but can not conveniently be localized using ResourceStrings
					// so do not use here.
					return Cursors.No;
				}
			}
			return base.GetCursor(currentCursor, diagramClientView, mousePosition);
		}
		
		/// <summary>
		/// Override of virtual GetConnectionTypes method.
		/// </summary>
		/// <param name="sourceShapeElement">The potential source shape element for a connection.</param>
		/// <param name="targetShapeElement">The potential target shape element for a connection.</param>
		/// <returns>Zero or more ConnectionType instances representing potential connections. Do not return null.</returns>
		protected override ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{
			// The array is created lazily on first use and then reused for every later call on
			// this action.
			if (connectionTypes == null)
			{
				connectionTypes = new ConnectionType[]
				{
					new ConnectionConnectionType()
				};
			}
			return connectionTypes;
		}
		private ConnectionType[] connectionTypes;
		
		#region ConnectionConnectionType
		/// <summary>
		/// This class implements connection logic for ConnectionType Connection.
		/// </summary>
		private class ConnectionConnectionTypeBase : ConnectionType
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="ConnectionConnectionType"/> class.
			/// </summary>
			protected ConnectionConnectionTypeBase()
			{
			}
			
			/// <summary>
			/// Compartments and swimlanes that forward drag-drop stand in for their parent, so the
			/// connection uses the parent shape's element.
			/// </summary>
			private static ShapeElement RemovePassThroughShapes(ShapeElement shape)
			{
				if (shape is Compartment)
					return shape.ParentShape;
				
				SwimlaneShape swimlaneShape = shape as SwimlaneShape;
				if (swimlaneShape != null && swimlaneShape.ForwardDragDropToParent)
					return shape.ParentShape;
				
				return shape;
			}
			
			/// <summary>
			/// Determines if a connection can be created between two <see cref="ShapeElement"/> instances.
			/// </summary>
			/// <param name="sourceShapeElement">The potential source shape element for a connection.</param>
			/// <param name="targetShapeElement">The potential target shape element for a connection.  May be null.</param>
			/// <param name="connectionWarning">A localized warning as to why a connection can not be made that can be passed back to the user interface.</param>
			/// <returns>
			///   <see langword="true"/> if the connection can be made; <see langword="false"/> otherwise.
			/// </returns>
			/// <remarks>
			/// When the target element is null, this is a question of whether the connection can be created from the source
			/// element.  Otherwise, the question is whether the connection can be created from end-to-end, and this API
			/// returns the result of both tests.
			/// </remarks>
			public override bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
			{
				bool result = true;
				if (sourceShapeElement == null)
					throw new ArgumentNullException("sourceShapeElement");
				
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				// A shape without a model element is itself used as the element, so the builder
				// always receives a non-null element.
				ModelElement sourceElement = sourceShapeElement.ModelElement;
				if (sourceElement == null)
					sourceElement = sourceShapeElement;
				
				ModelElement targetElement = null;
				if (targetShapeElement != null)
				{
					targetShapeElement = RemovePassThroughShapes(targetShapeElement);
					targetElement = targetShapeElement.ModelElement;
					if (targetElement == null)
						targetElement = targetShapeElement;
				}
				
				// The base check runs first; the domain builder rules are applied only if it
				// passes.
				result = base.CanCreateConnection(sourceShapeElement, targetShapeElement, ref connectionWarning);
				if (result)
				{
					// With no target yet, only the source is validated, as during hover feedback
					// in GetCursor.
					if (targetShapeElement == null)
					{
						return FlowElementReferencesTargetFlowElementsBuilder.CanAcceptSource(sourceElement);
					}
					return FlowElementReferencesTargetFlowElementsBuilder.CanAcceptSourceAndTarget(sourceElement, targetElement);
				}
				
				return result;
			}
			
			/// <summary>
			/// Determines if the supplied shapes are valid source and target for the connection type.
			/// </summary>
			public override bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
			{
				// Always true; all real validation happens in CanCreateConnection.
				return true;
			}
			
			/// <summary>
			/// Create a <see cref="ModelElement"/> instance  between two <see cref="ShapeElement"/> instances.
			/// </summary>
			public override void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs)
			{
				
				// Unlike CanCreateConnection, both ends are required here because the link is
				// actually created.
				if (sourceShapeElement == null)
					throw new ArgumentNullException("sourceShapeElement");
				
				if (targetShapeElement == null)
					throw new ArgumentNullException("targetShapeElement");
				
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				targetShapeElement = RemovePassThroughShapes(targetShapeElement);
				
				ModelElement source = sourceShapeElement.ModelElement;
				if (source == null)
					source = sourceShapeElement;
				
				ModelElement target = targetShapeElement.ModelElement;
				if (target == null)
					target = targetShapeElement;
				
				FlowElementReferencesTargetFlowElementsBuilder.Connect(source, target);
			}
		}
		
		/// <summary>
		/// This class implements connection logic for ConnectionType Connection.
		/// </summary>
		private class ConnectionConnectionType : ConnectionConnectionTypeBase
		{
		}
		#endregion // ConnectionConnectionType
	}
}
