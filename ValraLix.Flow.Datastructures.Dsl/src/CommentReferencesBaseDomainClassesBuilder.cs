using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Design;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// Decides which model elements a comment link may join and creates the link. The diagram
	/// connect action below calls into it, so these rules apply to drawing on the diagram as well
	/// as to code.
	/// </summary>
	public static class CommentReferencesBaseDomainClassesBuilder
	{
		#region Connection setup
		// Returns true if the supplied element can be connected to a CommentReferencesBaseDomainClasses
		/// <summary>
		/// Determine which elementes act as the source of a CommentReferencesBaseDomainClasses
		/// </summary>
		/// <param name="candidate"></param>
		/// <returns></returns>
		public static bool CanAcceptSource(ModelElement candidate)
		{
			// A null candidate is refused rather than thrown on, so the drag feedback can ask
			// about an empty hit.
			if (candidate == null) return false;
			else if (candidate is Comment)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Determine which elementes act as the target of a CommentReferencesBaseDomainClasses
		/// </summary>
		/// <param name="candidate"></param>
		/// <returns></returns>
		public static bool CanAcceptTarget(ModelElement candidate)
		{
			// Only these four element kinds can be described by a comment. A new kind must be
			// added here and in CanAcceptSourceAndTarget and Connect, or it will be refused or
			// throw.
			if (candidate == null) return false;
			else if (candidate is Function)
			{
				return true;
			}
			else if (candidate is Variable)
			{
				return true;
			}
			else if (candidate is OutputEvent)
			{
				return true;
			}
			else if (candidate is Record)
			{
				return true;
			}
			return false;
		}

		// Returns true if the source and target can be connected by the CommentReferencesBaseDomainClasses
		/// <summary>
		/// Determine if two elements can be a valid source and target pair for a CommentReferencesBaseDomainClasses.
		/// </summary>
		/// <param name="candidateSource"></param>
		/// <param name="candidateTarget"></param>
		/// <returns></returns>
		public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
		{
			// A null source with a real target is a caller error and throws. Both null just means
			// nothing can be connected.
			if (candidateSource == null)
			{
				if (candidateTarget != null)
                {
                    throw new ArgumentNullException("candidateSource");
                }
				return false;
			}
			if (!CanAcceptSource(candidateSource)) return false;

			// A null target means only the source is being checked at the start of a drag, so an
			// accepted source is enough.
			if (candidateTarget == null) return true;

			if (candidateSource is Comment)
			{
				if (candidateTarget is Function)
				{
					Comment source = (Comment)candidateSource;
					Function target = (Function)candidateTarget;
					// An existing link between the same comment and element makes this return
					// false, so a comment can reference each element at most once.
					if (target == null || source == null || CommentReferencesBaseDomainClasses.GetLinks(source, target).Count > 0) return false;
					return true;
				}
				if (candidateTarget is Variable)
				{
					Comment source = (Comment)candidateSource;
					Variable target = (Variable)candidateTarget;
					if (target == null || source == null || CommentReferencesBaseDomainClasses.GetLinks(source, target).Count > 0) return false;
					return true;
				}
				if (candidateTarget is OutputEvent)
				{
					Comment source = (Comment)candidateSource;
					OutputEvent target = (OutputEvent)candidateTarget;
					if (target == null || source == null || CommentReferencesBaseDomainClasses.GetLinks(source, target).Count > 0) return false;
					return true;
				}
				if (candidateTarget is Record)
				{
					Comment source = (Comment)candidateSource;
					Record target = (Record)candidateTarget;
					if (target == null || source == null || CommentReferencesBaseDomainClasses.GetLinks(source, target).Count > 0) return false;
					return true;
				}
			}
			// Any target outside the four accepted kinds ends up here and is refused.
			return false;
		}

		/// <summary>
		/// Create a CommentReferencesBaseDomainClasses between a valid source and target.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		public static ElementLink Connect(ModelElement source, ModelElement target)
		{
			// Unlike CanAcceptSourceAndTarget, both ends are required here because a link needs
			// two ends.
			if (source == null)
			{
		        throw new ArgumentNullException("source");
			}
			if (target == null)
			{
		        throw new ArgumentNullException("target");
			}
			// The duplicate check runs again here, so a link already present makes Connect throw
			// instead of adding a second one.
			if (CanAcceptSourceAndTarget(source, target))
			{
				if (source is Comment)
				{
					if (target is Function)
					{
						Comment Comment = (Comment)source;
						Function Function = (Function)target;
						CommentReferencesBaseDomainClasses element2 = new CommentReferencesBaseDomainClasses(Comment, Function);
						// The name is set only when the link class has a name property, so a named
						// link gets a unique name and an unnamed one is left as it is.
						if (DomainClassInfo.HasNameProperty(element2))
                        {
                            DomainClassInfo.SetUniqueName(element2);
                        }
						return element2;
					}
					if (target is Variable)
					{
						Comment Comment = (Comment)source;
						Variable Variable = (Variable)target;
						CommentReferencesBaseDomainClasses element2 = new CommentReferencesBaseDomainClasses(Comment, Variable);
						if (DomainClassInfo.HasNameProperty(element2))
                        {
                            DomainClassInfo.SetUniqueName(element2);
                        }
						return element2;
					}
					if (target is OutputEvent)
					{
						Comment Comment = (Comment)source;
						OutputEvent OutputEvent = (OutputEvent)target;
						CommentReferencesBaseDomainClasses element2 = new CommentReferencesBaseDomainClasses(Comment, OutputEvent);
						if (DomainClassInfo.HasNameProperty(element2))
                        {
                            DomainClassInfo.SetUniqueName(element2);
                        }
						return element2;
					}
					if (target is Record)
					{
						Comment Comment = (Comment)source;
						Record Record = (Record)target;
						CommentReferencesBaseDomainClasses element2 = new CommentReferencesBaseDomainClasses(Comment, Record);
						if (DomainClassInfo.HasNameProperty(element2))
                        {
                            DomainClassInfo.SetUniqueName(element2);
                        }
						return element2;
					}
				}
			}
			// Reached when the pair is refused, including duplicates, or when the type branches
			// above no longer match CanAcceptSourceAndTarget.
			Debug.Fail("Having agreed that the connection can be accepted we should never fail to make one.");
			throw new InvalidOperationException();
		}
		#endregion
	}

#region Connection setup classes
	/// <summary>
	/// Connect Action for CommentReferencesBaseDomainClasses connection
	/// </summary>
	internal class CommentConnectionConnectAction : ConnectAction
	{
		/// <summary>
		/// Created on first use and then reused for every drag on this action.
		/// </summary>
		private ConnectionType[] connectionTypes;
		public CommentConnectionConnectAction(Diagram diagram) : base(diagram, true)
		{
		}
		/// <summary>
		/// If a potential drop operation can't be a connection change the cursor to No.
		/// </summary>
		public override Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition)
		{
			// DoHitTest should never return null as we've specified that we want embedded items as well.
			// However this is one of the possible returns if nothing was found ...
			if (this.MouseDownHitShape == null && currentCursor != Cursors.No)
			{
				// This path runs only before a drag has started, when nothing is under the
				// mouse-down yet. It checks the shape under the cursor as a possible source only.
				DiagramHitTestInfo hitInfo = new DiagramHitTestInfo(diagramClientView);
				Diagram.DoHitTest(mousePosition, hitInfo);
				ShapeElement shapeElement = hitInfo.HitDiagramItem.Shape;
				// There is only one connection type, so index 0 is always the comment link.
				ConnectionType connectionType = this.GetConnectionTypes(shapeElement, null)[0];
				string connectionWarning = string.Empty;
				// NOTE: This is a cut down check that looks at the shape classes involved in the
				// connection. This only applies when the user first starts dragging from this 
				// shape and is only to provide nice drag feedback, the actual connection that
				// the user makes is field by the ConnectAction.Connect() and will be passed to
				// the ConnectionType.CreateConnection() method later.
				if (!connectionType.CanCreateConnection(shapeElement, null, ref connectionWarning))
				{
					return Cursors.No;
				}
			}
			// When the source check passes, or a drag is already under way, the base action picks
			// the cursor.
			return base.GetCursor(currentCursor, diagramClientView, mousePosition);
		}

		protected override ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{	
			if(connectionTypes == null)
			{
				connectionTypes = new ConnectionType[] 
						{
							new CommentConnectionConnectionType()
						};
			}
			return connectionTypes;
		}

		/// <remarks>
		/// This is the base class for the connection implementation.  We use two classes
		/// because we want the link we create to be a non-abstract class.  This class contains
		/// the non-link specific implementation, and the derived class specifies the specific link
		/// class.
		/// </remarks>
		private class CommentConnectionConnectionTypeBase : ConnectionType
		{
			protected CommentConnectionConnectionTypeBase()
			{
			}
		
			/// <summary>
			/// If the elements are not Comments remove the pass through elements (for example compartments)
			/// Note that we do not have to follow links to other shapes because the framework
			/// will make sure that the other shape is also a valid type otherwise it wouldn't
			/// be displaying this connection cursor change.
			///
			/// This is copied here because it is defined as private in the base class
			/// </summary>
			private static ShapeElement RemovePassThroughShapes(ShapeElement shape)
			{
				if (shape is Compartment)
				{
		            // A compartment is never the connectable element itself, so its owning shape
		            // is used instead.
		            return shape.ParentShape;
				}
				else
				{
					SwimlaneShape swimLaneShape = shape as SwimlaneShape;
					// A swimlane counts as pass-through only when it forwards drag and drop to its
					// parent.
					if (swimLaneShape != null && swimLaneShape.ForwardDragDropToParent)
					{
		                return shape.ParentShape;
					}
				}
				return shape;
			}

			/// <summary>
			/// Determine whether the supplied shapes can be connected by this connection type. This method _MUST_ be called before IsValidSourceAndTarget().
			/// </summary>
			/// <param name="sourceShapeElement">Potential source shape for the connection</param>
			/// <param name="targetShapeElement">Potential target shape for the connection. Can be null if we're just checking the source at the beginning of  the connection.</param>
			/// <param name="connectionWarning">Warning to display to the user when they start to form the connection</param>
			/// <returns>True if a connection of this type is allowed between the supplied shapes</returns>
			public override bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
			{
                bool retVal = true;
				// validate incoming
                if (sourceShapeElement == null) throw new ArgumentNullException("sourceShapeElement");
				// To access the domain classes we must remove any compartments or swimlanes
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
                // Shapes with no model element are checked as elements in their own right, and the
                // builder will refuse them.
                ModelElement sourceModelElement = sourceShapeElement.ModelElement;
                if (sourceModelElement == null) sourceModelElement = sourceShapeElement;
                ModelElement targetModelElement = null;
				if (targetShapeElement != null)
                {
                    targetShapeElement = RemovePassThroughShapes(targetShapeElement);
                    targetModelElement = targetShapeElement.ModelElement;
                    if (targetModelElement == null) targetModelElement = targetShapeElement;
                }

                // The base type checks run first. The domain rules are consulted only if these
                // pass.
                retVal = base.CanCreateConnection(sourceShapeElement, targetShapeElement, ref connectionWarning);
                if (retVal)
                {
                    if ((object)targetShapeElement == null)
                    {
                        return CommentReferencesBaseDomainClassesBuilder.CanAcceptSource(sourceModelElement);
                    }
                    else
                    {
                        return CommentReferencesBaseDomainClassesBuilder.CanAcceptSourceAndTarget(sourceModelElement, targetModelElement);
                    }
                }
                return retVal;
			}

			/// <summary>
			/// Accepts any source/target shape types; the domain class check is done in CanCreateConnection.
			/// </summary>
			/// <param name="sourceShapeElement">Potential source shape for the connection</param>
			/// <param name="targetShapeElement">Potential target shape for the connection.</param>
			/// <returns>True if a connection of this type would be allowed between the supplied shapes</returns>
			public override bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
			{
                // Returning true here leaves all filtering to CanCreateConnection, so that method
                // must run first.
                return true;
			}

			public override void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs)
			{
				if (sourceShapeElement == null) throw new ArgumentNullException("sourceShapeElement");
				if (targetShapeElement == null) throw new ArgumentNullException("targetShapeElement");

                // To access the domain classes we must remove any compartments or swimlanes
                sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
                targetShapeElement = RemovePassThroughShapes(targetShapeElement);

                // Extract the model element if it exists, otherwise use the element itself
                ModelElement sourceModelElement = sourceShapeElement.ModelElement;
                if (sourceModelElement == null) sourceModelElement = sourceShapeElement;
                ModelElement targetModelElement = targetShapeElement.ModelElement;
                if (targetModelElement == null)  targetModelElement = targetShapeElement;

				// Connect throws if the pair is refused, so this method relies on
				// CanCreateConnection having already accepted the pair.
				CommentReferencesBaseDomainClassesBuilder.Connect(sourceModelElement, targetModelElement);
			}
		}

		private class CommentConnectionConnectionType : CommentConnectionConnectAction.CommentConnectionConnectionTypeBase
		{
			public CommentConnectionConnectionType()
			{
			}
		}
    }
#endregion

}
