using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Windows.Forms;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.HardwareDescription.Data;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// A ConnectAction to create relationship instances.
	/// </summary>
	internal class EnableableRelationshipConnectAction : ConnectAction
	{
		/// <summary>
		/// Created on first request and reused for the life of this action.
		/// </summary>
		private ConnectionType[] connectionTypes;

		#region Constructors
		/// <summary>
		/// Creates a new instance. The provided Diagram must be the same diagram on which (user) events
		/// are being raised since the ConnectAction supports actions that may start and end on the same diagram.
		/// </summary>
		/// <param name="diagram">The owning Diagram</param>
		public EnableableRelationshipConnectAction(Microsoft.VisualStudio.Modeling.Diagrams.Diagram diagram)
			: base(diagram, true)
		{
		}
		#endregion // Constructors

		#region Overrides
		/// <summary>
		/// MouseUp is too late to request an instance of a later connection type, so we need to do it now.
		/// </summary>
		/// <param name="currentCursor">Current cursor</param>
		/// <param name="diagramClientView">The DiagramClientView of interest</param>
		/// <param name="mousePosition">PointD with the current mouse position</param>
		/// <returns>The Cursor to be used</returns>
		public override Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition)
		{
			// Before the mouse is pressed, shapes that cannot start a connection get the No
			// cursor. Nothing is hit-tested when the cursor is already No.
			if (this.MouseDownHitShape == null && currentCursor != Cursors.No)
			{
				DiagramHitTestInfo hitInfo = new DiagramHitTestInfo(diagramClientView);
				this.Diagram.DoHitTest(mousePosition, hitInfo);
				ShapeElement currentShape = hitInfo.HitDiagramItem.Shape;
				// Only the first connection type is consulted, and the null target asks for a
				// source-only check.
				ConnectionType proposedType = this.GetConnectionTypes(currentShape, null)[0];
				string connectionWarning = string.Empty;
				if (!proposedType.CanCreateConnection(currentShape, null, ref connectionWarning))
				{
					return Cursors.No;
				}
			}

			return base.GetCursor(currentCursor, diagramClientView, mousePosition);
		}

		/// <summary>
		/// Return the connections to be used for validation and (if needed) creation during mouse interaction, during the ConnectAction.
		/// </summary>
		/// <param name="sourceShapeElement">Source</param>
		/// <param name="targetShapeElement">Target</param>
		/// <returns>The array of ConnectionType</returns>
		protected override ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{
			// The arguments are ignored; the same single-entry array is returned every time, which
			// GetCursor relies on when it reads index 0.
			if (connectionTypes == null)
			{
				connectionTypes = new ConnectionType[] { new EnableableRelationshipConnectionType() };
			}

			return connectionTypes;
		}
		#endregion // Overrides

		#region Customizations

		/// <summary>
		/// A ConnectionType that supports validating and creating links between elements in a diagram
		/// based on rules defined in the class the conncection type is defined within.
		/// </summary>
		private class EnableableRelationshipConnectionTypeBase : ConnectionType
		{
			#region Constructors
			/// <summary>
			/// Constructor for ConnectionType.
			/// </summary>
			protected EnableableRelationshipConnectionTypeBase() : base()
			{
			}
			#endregion // Constructors

			#region Private Helpers
			/// <summary>
			/// A compartment entry, or a swimlane that forwards drag-drop, stands for its parent
			/// shape. Only one level is unwrapped.
			/// </summary>
			private static ShapeElement RemovePassThroughShapes(ShapeElement shape)
			{
				if (shape is Compartment)
				{
					return (shape as Compartment).ParentShape;
				}

				SwimlaneShape swimlane = shape as SwimlaneShape;
				if (swimlane != null && swimlane.ForwardDragDropToParent)
				{
					return (shape as SwimlaneShape).ParentShape;
				}

				return shape;
			}
			#endregion // Private Helpers

			#region Overrides
			/// <summary>
			/// Return true if we can create a connection between the specified source and target
			/// with the connection type.
			/// </summary>
			/// <param name="sourceShapeElement">Source</param>
			/// <param name="targetShapeElement">Target</param>
			/// <param name="connectionWarning">[out] Type mismatch warning text (should start with a capital letter and end with a period.)</param>
			/// <returns>True if we can create a connection</returns>
			public override bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
			{
				bool result = true;
				if (sourceShapeElement == null)
					throw new ArgumentNullException("sourceShapeElement");

				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				ModelElement source;
				// A shape with no backing model element is itself used as the element, since
				// ShapeElement derives from ModelElement.
				source = sourceShapeElement.ModelElement;
				if (source == null)
					source = (ModelElement)sourceShapeElement;

				ModelElement target = null;
				if (targetShapeElement != null)
				{
					targetShapeElement = RemovePassThroughShapes(targetShapeElement);
					target = targetShapeElement.ModelElement;
					if (target == null)
						target = (ModelElement)targetShapeElement;
				}

				// The base check runs on the unwrapped shapes; if it fails, the builder is not
				// asked.
				result = base.CanCreateConnection(sourceShapeElement, targetShapeElement, ref connectionWarning);

				if (result)
				{
					// A null target means only the source is being checked.
					if (targetShapeElement == null)
					{
						return EnableableRelationshipBuilder.CanAcceptSource(source);
					}
					else
					{
						return EnableableRelationshipBuilder.CanAcceptSourceAndTarget(source, target);
					}
				}
				else
				{
					return result;
				}
			}

			/// <summary>
			/// Return true if the valid source has been selected and it supports
			/// both rolled back and non-rolled back states.
			/// </summary>
			/// <param name="sourceShapeElement">Source</param>
			/// <param name="targetShapeElement">Target</param>
			/// <returns>true if valid source and target have been selected</returns>
			public override bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
			{
				// Always true, so acceptance is decided only in CanCreateConnection.
				return true;
			}

			/// <summary>
			/// Create the relationship.
			/// </summary>
			/// <param name="sourceShapeElement">The source of the connection.</param>
			/// <param name="targetShapeElement">The target of the connection.</param>
			/// <param name="paintFeedbackArgs">Paint Args.</param>
			public override void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs)
			{
				if (sourceShapeElement == null)
					throw new ArgumentNullException("sourceShapeElement");
				if (targetShapeElement == null)
					throw new ArgumentNullException("targetShapeElement");

				// Unwrapped exactly as in CanCreateConnection, so the builder receives the same
				// elements that were validated.
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				targetShapeElement = RemovePassThroughShapes(targetShapeElement);
				ModelElement source;
				source = sourceShapeElement.ModelElement;
				if (source == null)
					source = (ModelElement)sourceShapeElement;

				ModelElement target;
				target = targetShapeElement.ModelElement;
				if (target == null)
					target = (ModelElement)targetShapeElement;

				// Throws InvalidOperationException if the builder rejects the pair; the returned
				// link is not used here.
				EnableableRelationshipBuilder.Connect(source, target);
			}
			#endregion // Overrides
		}

		/// <summary>
		/// A concrete connection type that uses the unidirectional 
		/// helper class.
		/// </summary>
		private class EnableableRelationshipConnectionType
			: EnableableRelationshipConnectionTypeBase
		{
			#region Constructors
			/// <summary>
			/// Constructor forwarded to the base class.
			/// </summary>
			public EnableableRelationshipConnectionType()
				: base()
			{
			}
			#endregion // Constructors
		}
		#endregion
	}

	/// <summary>
	/// Same flow as EnableableRelationshipConnectAction, but checks and links go through
	/// CommentReferencesEnableableDomainClassesBuilder, so only a Comment can start a connection.
	/// </summary>
	internal class CommentConnectorConnectAction : ConnectAction
	{
		private ConnectionType[] connectionTypes;

		#region Constructors
		/// <summary>
		/// Creates a new instance. The provided Diagram must be the same diagram on which (user) events
		/// are being raised since the ConnectAction supports actions that may start and end on the same diagram.
		/// </summary>
		/// <param name="diagram">The owning Diagram</param>
		public CommentConnectorConnectAction(Microsoft.VisualStudio.Modeling.Diagrams.Diagram diagram)
			: base(diagram, true)
		{
		}
		#endregion // Constructors

		#region Overrides
		/// <summary>
		/// MouseUp is too late to request an instance of a later connection type, so we need to do it now.
		/// </summary>
		/// <param name="currentCursor">Current cursor</param>
		/// <param name="diagramClientView">The DiagramClientView of interest</param>
		/// <param name="mousePosition">PointD with the current mouse position</param>
		/// <returns>The Cursor to be used</returns>
		public override Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition)
		{
			// Shows the No cursor before mouse-down when the hovered shape does not resolve to a
			// Comment.
			if (this.MouseDownHitShape == null && currentCursor != Cursors.No)
			{
				DiagramHitTestInfo hitInfo = new DiagramHitTestInfo(diagramClientView);
				this.Diagram.DoHitTest(mousePosition, hitInfo);
				ShapeElement currentShape = hitInfo.HitDiagramItem.Shape;
				ConnectionType proposedType = this.GetConnectionTypes(currentShape, null)[0];
				string connectionWarning = string.Empty;
				if (!proposedType.CanCreateConnection(currentShape, null, ref connectionWarning))
				{
					return Cursors.No;
				}
			}

			return base.GetCursor(currentCursor, diagramClientView, mousePosition);
		}

		/// <summary>
		/// Return the connections to be used for validation and (if needed) creation during mouse interaction, during the ConnectAction.
		/// </summary>
		/// <param name="sourceShapeElement">Source</param>
		/// <param name="targetShapeElement">Target</param>
		/// <returns>The array of ConnectionType</returns>
		protected override ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{
			// Built once; the single entry is what GetCursor reads at index 0.
			if (connectionTypes == null)
			{
				connectionTypes = new ConnectionType[] { new CommentConnectorConnectionType() };
			}

			return connectionTypes;
		}
		#endregion // Overrides

		#region Customizations


		/// <summary>
		/// A ConnectionType that supports validating and creating links between elements in a diagram
		/// based on rules defined in the class the conncection type is defined within.
		/// </summary>
		private class CommentConnectorConnectionTypeBase : ConnectionType
		{
			#region Constructors
			/// <summary>
			/// Constructor for ConnectionType.
			/// </summary>
			protected CommentConnectorConnectionTypeBase()
				: base()
			{
			}
			#endregion // Constructors

			#region Private Helpers
			/// <summary>
			/// Must unwrap the same way as the other connection type, so a compartment entry
			/// resolves to its owning shape.
			/// </summary>
			private static ShapeElement RemovePassThroughShapes(ShapeElement shape)
			{
				if (shape is Compartment)
				{
					return (shape as Compartment).ParentShape;
				}

				SwimlaneShape swimlane = shape as SwimlaneShape;
				if (swimlane != null && swimlane.ForwardDragDropToParent)
				{
					return (shape as SwimlaneShape).ParentShape;
				}

				return shape;
			}
			#endregion // Private Helpers

			#region Overrides
			/// <summary>
			/// Return true if we can create a connection between the specified source and target
			/// with the connection type.
			/// </summary>
			/// <param name="sourceShapeElement">Source</param>
			/// <param name="targetShapeElement">Target</param>
			/// <param name="connectionWarning">[out] Type mismatch warning text (should start with a capital letter and end with a period.)</param>
			/// <returns>True if we can create a connection</returns>
			public override bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
			{
				bool result = true;
				if (sourceShapeElement == null)
					throw new ArgumentNullException("sourceShapeElement");

				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				ModelElement source;
				source = sourceShapeElement.ModelElement;
				if (source == null)
					source = (ModelElement)sourceShapeElement;

				ModelElement target = null;
				if (targetShapeElement != null)
				{
					targetShapeElement = RemovePassThroughShapes(targetShapeElement);
					target = targetShapeElement.ModelElement;
					if (target == null)
						target = (ModelElement)targetShapeElement;
				}

				result = base.CanCreateConnection(sourceShapeElement, targetShapeElement, ref connectionWarning);

				if (result)
				{
					// Without a target only a Comment source passes.
					if (targetShapeElement == null)
					{
						return CommentReferencesEnableableDomainClassesBuilder.CanAcceptSource(source);
					}
					else
					{
						// Pairs that already have a link are rejected, so a duplicate cannot be
						// dropped.
						return CommentReferencesEnableableDomainClassesBuilder.CanAcceptSourceAndTarget(source, target);
					}
				}
				else
				{
					return result;
				}
			}

			/// <summary>
			/// Return true if the valid source has been selected and it supports
			/// both rolled back and non-rolled back states.
			/// </summary>
			/// <param name="sourceShapeElement">Source</param>
			/// <param name="targetShapeElement">Target</param>
			/// <returns>true if valid source and target have been selected</returns>
			public override bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
			{
				return true;
			}

			/// <summary>
			/// Create the relationship.
			/// </summary>
			/// <param name="sourceShapeElement">The source of the connection.</param>
			/// <param name="targetShapeElement">The target of the connection.</param>
			/// <param name="paintFeedbackArgs">Paint Args.</param>
			public override void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs)
			{
				if (sourceShapeElement == null)
					throw new ArgumentNullException("sourceShapeElement");
				if (targetShapeElement == null)
					throw new ArgumentNullException("targetShapeElement");

				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				targetShapeElement = RemovePassThroughShapes(targetShapeElement);
				ModelElement source;
				source = sourceShapeElement.ModelElement;
				if (source == null)
					source = (ModelElement)sourceShapeElement;

				ModelElement target;
				target = targetShapeElement.ModelElement;
				if (target == null)
					target = (ModelElement)targetShapeElement;

				// Throws InvalidOperationException if the pair is no longer accepted at this
				// point.
				CommentReferencesEnableableDomainClassesBuilder.Connect(source, target);
			}
			#endregion // Overrides
		}

		/// <summary>
		/// A concrete connection type that uses the unidirectional 
		/// helper class.
		/// </summary>
		private class CommentConnectorConnectionType
			: CommentConnectorConnectionTypeBase
		{
			#region Constructors
			/// <summary>
			/// Constructor forwarded to the base class.
			/// </summary>
			public CommentConnectorConnectionType()
				: base()
			{
			}
			#endregion // Constructors
		}
		#endregion
	}
}
