#define DEBUG 
namespace ValraLix.Flow.DataFlow
{
	using global::System;
	using global::System.CodeDom.Compiler;
	using global::System.Collections;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.ComponentModel.Design;
	using global::System.Diagnostics;
	using global::System.Diagnostics.CodeAnalysis;
	using global::System.Drawing;
	using global::System.Globalization;
	using global::System.IO;
	using global::System.Reflection;
	using global::System.Runtime.Versioning;
	using global::System.Windows.Forms;
	using global::Microsoft.VisualStudio;
	using global::Microsoft.VisualStudio.Modeling;
	using global::Microsoft.VisualStudio.Modeling.Diagrams;
	using global::Microsoft.VisualStudio.Modeling.Shell;

	/// <summary>
	/// NonUniqueElementNameProvider
	/// </summary>
	internal class NonUniqueElementNameProvider : ElementNameProvider
	{
		/// <summary>
		/// SetUniqueName
		/// </summary>
		/// <param name="element"></param>
		/// <param name="container"></param>
		/// <param name="embeddedDomainRole"></param>
		/// <param name="baseName"></param>
		public override void SetUniqueName(ModelElement element, ModelElement container, DomainRoleInfo embeddedDomainRole, string baseName)
		{
			// For non-unique elements, I don't want to assign unique names.
		}
	}

    #region Resource class

    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [DebuggerNonUserCode]
    [SuppressMessage("Microsoft.CodeQuality", "CA1811:AvoidUncalledPrivateCode", Justification = "Generated Resource class.")]
    internal class Resource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ValraLix.Flow.DataFlow.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ShapeToolBitmap
        {
            get
            {
                object obj = ResourceManager.GetObject("ShapeToolBitmap", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }


    }
    #endregion

	#region FunctionCallReferencesFunctionReturnBuilder class

	/// <summary>
	/// Used to help determine whether a DomainRelationship can be created between two elements.
	/// </summary>
	public static partial class FunctionCallReferencesFunctionReturnBuilder
	{
		#region Public methods
		/// <summary>
		/// Determines whether the proposed source element can be used to create a new element link of type FunctionCallReferencesFunctionReturn.
		/// </summary>
		/// <param name="candidate">The proposed source element of the potential FunctionCallReferencesFunctionReturn.</param>
		/// <returns>
		/// <see langword="true"/> if the candidate is valid, otherwise <see langword="false"/>.
		/// </returns>
		public static bool CanAcceptSource(ModelElement candidate)
		{
			// Null is never valid
			if (candidate == null) return false;

			else if(candidate is FunctionCall)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Determines whether the proposed target element can be used to create a new element link of type FunctionCallReferencesFunctionReturn.
		/// </summary>
		/// <param name="candidate">The proposed target element of the potential FunctionCallReferencesFunctionReturn.</param>
		/// <returns>
		/// <see langword="true"/> if the candidate is valid, otherwise <see langword="false"/>.
		/// </returns>
		public static bool CanAcceptTarget(ModelElement candidate)
		{			
			// Null is never valid
			if (candidate == null) return false;

			else if(candidate is FunctionReturn)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Determines whether the proposed source and target can be used to create a new element link of type FunctionCallReferencesFunctionReturn.
		/// </summary>
		/// <param name="candidateSource">The proposed source element of the potential FunctionCallReferencesFunctionReturn.</param>
		/// <param name="candidateTarget">The proposed target element of the potential FunctionCallReferencesFunctionReturn.</param>
		/// <returns>
		/// <see langword="true" /> if the proposed connection is valid, otherwise <see langword="false" />.
		/// </returns>
		public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
		{
			if (candidateSource == null && candidateTarget != null)
			{
				throw new ArgumentNullException("candidateSource");
			}

			// If the source is invalid the connection is never valid
			bool result = CanAcceptSource(candidateSource);

			// Source is valid and target has not yet been specified - we are not done so we may accept the
			// connection at this stage if we do not insist on having a valid target
			if (!result || candidateTarget == null)
			{
				return result;
			}

			if (candidateSource is FunctionCall)
			{
				if (candidateTarget is FunctionReturn)
				{
					FunctionCall source = (FunctionCall)candidateSource;
					FunctionReturn target = (FunctionReturn)candidateTarget;

				    if (FunctionCallReferencesFunctionReturn.GetLinkToFunctionCall(target) != null)
						return false;

				    if (FunctionCallReferencesFunctionReturn.GetLinkToFunctionReturn(source) != null)
				        return false;

					if (target != null && source != null && FunctionCallReferencesFunctionReturn.GetLinks(source, target).Count > 0) return false;
					return result;
				}
			}

			// If we made it to here something is wrong
			return false;
		}

		/// <summary>
		/// Helper method for manually creating a relationship of type FunctionCallReferencesFunctionReturn.
		/// </summary>
		/// <param name="source">The source element.</param>
		/// <param name="target">The target element.</param>
		/// <returns>A valid connection between these two elements, otherwise <see langword="null"/>.</returns>
		public static ElementLink Connect(ModelElement source, ModelElement target)
		{
			ElementLink result = null;
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			if (target == null)
			{
				throw new ArgumentNullException("target");
			}
			
			if (FunctionCallReferencesFunctionReturnBuilder.CanAcceptSourceAndTarget(source, target))
			{
				if (source is FunctionCall)
				{
					if (target is FunctionReturn)
					{
						FunctionCall linkSource = (FunctionCall)source;
						FunctionReturn linkTarget = (FunctionReturn)target;
						result = new FunctionCallReferencesFunctionReturn(linkSource, linkTarget);
						if (DomainClassInfo.HasNameProperty(result))
						{
							DomainClassInfo.SetUniqueName(result);
						}
						return result;
					}
				}
			}
			Debug.Fail("Having agreed that the connection can be accepted we should never fail to make one.");
			throw new InvalidOperationException();
		}

		#endregion // Public methods

	}
	#endregion

	#region CommentReferencesFlowElementsBuilder class

	/// <summary>
	/// Used to help determine whether a DomainRelationship can be created between two elements.
	/// </summary>
	public static partial class CommentReferencesFlowElementsBuilder
	{
		#region Public methods
		/// <summary>
		/// Determines whether the proposed source element can be used to create a new element link of type CommentReferencesFlowElements.
		/// </summary>
		/// <param name="candidate">The proposed source element of the potential CommentReferencesFlowElements.</param>
		/// <returns>
		/// <see langword="true"/> if the candidate is valid, otherwise <see langword="false"/>.
		/// </returns>
		public static bool CanAcceptSource(ModelElement candidate)
		{
			// Null is never valid
			if (candidate == null) return false;

			else if(candidate is Comment)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Determines whether the proposed target element can be used to create a new element link of type CommentReferencesFlowElements.
		/// </summary>
		/// <param name="candidate">The proposed target element of the potential CommentReferencesFlowElements.</param>
		/// <returns>
		/// <see langword="true"/> if the candidate is valid, otherwise <see langword="false"/>.
		/// </returns>
		public static bool CanAcceptTarget(ModelElement candidate)
		{			
			// Null is never valid
			if (candidate == null) return false;

			else if(candidate is FlowElement)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Determines whether the proposed source and target can be used to create a new element link of type CommentReferencesFlowElements.
		/// </summary>
		/// <param name="candidateSource">The proposed source element of the potential CommentReferencesFlowElements.</param>
		/// <param name="candidateTarget">The proposed target element of the potential CommentReferencesFlowElements.</param>
		/// <returns>
		/// <see langword="true" /> if the proposed connection is valid, otherwise <see langword="false" />.
		/// </returns>
		public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
		{
			if (candidateSource == null && candidateTarget != null)
			{
				throw new ArgumentNullException("candidateSource");
			}

			// If the source is invalid the connection is never valid
			bool result = CanAcceptSource(candidateSource);

			// Source is valid and target has not yet been specified - we are not done so we may accept the
			// connection at this stage if we do not insist on having a valid target
			if (!result || candidateTarget == null)
			{
				return result;
			}

			if (candidateSource is Comment)
			{
				if (candidateTarget is FlowElement)
				{
					Comment source = (Comment)candidateSource;
					FlowElement target = (FlowElement)candidateTarget;

					if (target != null && source != null && CommentReferencesFlowElements.GetLinks(source, target).Count > 0) return false;
					return result;
				}
			}

			// If we made it to here something is wrong
			return false;
		}

		/// <summary>
		/// Helper method for manually creating a relationship of type CommentReferencesFlowElements.
		/// </summary>
		/// <param name="source">The source element.</param>
		/// <param name="target">The target element.</param>
		/// <returns>A valid connection between these two elements, otherwise <see langword="null"/>.</returns>
		public static ElementLink Connect(ModelElement source, ModelElement target)
		{
			ElementLink result = null;
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			if (target == null)
			{
				throw new ArgumentNullException("target");
			}
			
			if (CommentReferencesFlowElementsBuilder.CanAcceptSourceAndTarget(source, target))
			{
				if (source is Comment)
				{
					if (target is FlowElement)
					{
						Comment linkSource = (Comment)source;
						FlowElement linkTarget = (FlowElement)target;
						result = new CommentReferencesFlowElements(linkSource, linkTarget);
						if (DomainClassInfo.HasNameProperty(result))
						{
							DomainClassInfo.SetUniqueName(result);
						}
						return result;
					}
				}
			}
			Debug.Fail("Having agreed that the connection can be accepted we should never fail to make one.");
			throw new InvalidOperationException();
		}

		#endregion // Public methods

	}
	#endregion
}
namespace ValraLix.Flow.DataFlow
{
	using global::System;
	using global::System.Windows.Forms;
	using global::Microsoft.VisualStudio.Modeling;
	using global::Microsoft.VisualStudio.Modeling.Diagrams;
	#region FormulaCreateAction

    /// <summary>
    /// Use the CreateAction designer to specify create-element actions.
    /// </summary>
    partial class FormulaCreateAction : global::Microsoft.VisualStudio.Modeling.Diagrams.CreateAction
	{
        /// <summary>
        /// Initializes a new FormulaCreateAction.
        /// </summary>
		public FormulaCreateAction(Diagram diagram)
			: base(diagram)
		{
		}
	}
	#endregion
	#region CodeblockCreateAction

    /// <summary>
    /// Use the CreateAction designer to specify create-element actions.
    /// </summary>
    partial class CodeblockCreateAction : global::Microsoft.VisualStudio.Modeling.Diagrams.CreateAction
	{
        /// <summary>
        /// Initializes a new CodeblockCreateAction.
        /// </summary>
		public CodeblockCreateAction(Diagram diagram)
			: base(diagram)
		{
		}
	}
	#endregion
	#region CommentCreateAction

    /// <summary>
    /// Use the CreateAction designer to specify create-element actions.
    /// </summary>
    partial class CommentCreateAction : global::Microsoft.VisualStudio.Modeling.Diagrams.CreateAction
	{
        /// <summary>
        /// Initializes a new CommentCreateAction.
        /// </summary>
		public CommentCreateAction(Diagram diagram)
			: base(diagram)
		{
		}
	}
	#endregion
	#region CommentConnectionConnectAction
	/// <summary>
	/// Use the ConnectAction designer to specify connect actions, creating diagram links and their underlying
	/// domain relationships.
	/// </summary>
	partial class CommentConnectionConnectAction : ConnectAction
	{
		/// <summary>
		/// Initializes a new CommentConnectionConnectAction.
		/// </summary> 
		/// <param name="diagram">Diagram</param>
		public CommentConnectionConnectAction(Diagram diagram)
			: base(diagram, true)
		{
		}

		/// <summary>
		/// Returns the cursor to show; a "no" cursor when the shape under the mouse cannot be the source of a connection.
		/// </summary>
		/// <param name="currentCursor">The current cursor for the Diagram.</param>
		/// <param name="diagramClientView">The view associated with the active Diagram.</param>
		/// <param name="mousePosition">The 2D coordinates of the mouse.</param>
		/// <returns>The desired cursor from the Cursors class.</returns>
		public override System.Windows.Forms.Cursor GetCursor(System.Windows.Forms.Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition)
		{
			// Check whether the shape under the mouse can act as the source of a connection.
			if (this.MouseDownHitShape == null && currentCursor != Cursors.No)
			{
				DiagramHitTestInfo hitInfo = new DiagramHitTestInfo(diagramClientView);
				Diagram.DoHitTest(mousePosition, hitInfo);
				ShapeElement sourceShape = hitInfo.HitDiagramItem.Shape;

                ConnectionType connType = GetConnectionTypes(sourceShape, null)[0];

                string connectionWarning = string.Empty;

			    if (!connType.CanCreateConnection(sourceShape, null, ref connectionWarning))
			    {
			        return Cursors.No;
			    }
			}

			return base.GetCursor(currentCursor, diagramClientView, mousePosition);
		}

		#region ConnectionType

        /// <summary>
        /// Returns an array of ConnectionTypes that apply to this ConnectAction.
        /// </summary>
        /// <param name="sourceShapeElement">
        /// The source ShapeElement over which the mouse button was released.
        /// </param>
        /// <param name="targetShapeElement">
        /// The target ShapeElement beneath the mouse at the moment of the call.
        /// The targetShapeElement will be null for the first call to this function (for a given index)
        /// in each user action.
        /// </param>
		protected override ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{
			if (connectionTypes == null)
			{
				connectionTypes = new ConnectionType[]
				{
					new CommentConnectionConnectionType()
				};
			}
			return connectionTypes;
		}
		private ConnectionType[] connectionTypes;
		private class CommentConnectionConnectionTypeBase : ConnectionType
		{
			protected CommentConnectionConnectionTypeBase()
			{
				// No implementation needed
			}

			/// <summary>
			/// RemovePassThroughShapes
			/// </summary>
			/// <param name="shape"></param>
			/// <returns></returns>
			private static ShapeElement RemovePassThroughShapes(ShapeElement shape)
			{
				if (shape is Compartment)
				{
					// Compartment (ListCompartment, CompartmentShape) and LaneShape
					// forward dragging to their parent, so use the parent instead.
					return shape.ParentShape;
				}
				
				SwimlaneShape swimLaneShape = shape as SwimlaneShape;
				if (swimLaneShape != null && 
					swimLaneShape.ForwardDragDropToParent)
				{
					// The swim lane may forward dragging to its parent,
					// so use the parent instead.
					return shape.ParentShape;
				}

				return shape;
			}
			
			/// <summary>
			/// Checks whether the targetShapeElement can be selected with this SourceShapeElement.
			/// Do not generate prompts when performing the query - leave this to the appropriate checking routine.
			/// </summary>
			/// <param name="sourceShapeElement">Diagram Source</param>
			/// <param name="targetShapeElement">Diagram Target</param>
			/// <param name="connectionWarning">Warning message to display for this connection.</param>
			public override bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
			{
				bool result = true;

				// This is the HitInfo.HitDiagramItem.Shape
				if (sourceShapeElement == null) throw new ArgumentNullException("sourceShapeElement");
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);


                ModelElement sourceElement = sourceShapeElement.ModelElement;
                if (sourceElement == null) sourceElement = sourceShapeElement;   
				
				ModelElement targetElement = null;

				if (targetShapeElement != null)
				{
                    targetShapeElement = RemovePassThroughShapes(targetShapeElement);
					targetElement = targetShapeElement.ModelElement;
					if (targetElement == null) targetElement = targetShapeElement;
				}

				result = base.CanCreateConnection(sourceShapeElement, targetShapeElement, ref connectionWarning);
				if (result)
				{
					if (targetShapeElement == null)
					{
						return CommentReferencesFlowElementsBuilder.CanAcceptSource(sourceElement);
					}
					else
					{
						return CommentReferencesFlowElementsBuilder.CanAcceptSourceAndTarget(sourceElement, targetElement);
					}
				}
				return result;
			}

			/// <summary>
			/// Always accepts the source and target; the actual check is done in CanCreateConnection.
			/// </summary>
			public override bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
			{
				return true;
			}

			/// <summary>
			/// Creates a connection.
			/// </summary>
			/// <param name="sourceShapeElement">Diagram Source</param>
			/// <param name="targetShapeElement">Diagram Target</param>
			/// <param name="paintFeedbackArgs">PaintFeedbackArgs</param>
			public override void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs)
			{
				if (sourceShapeElement == null) throw new ArgumentNullException("sourceShapeElement");
				if (targetShapeElement == null) throw new ArgumentNullException("targetShapeElement");

				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
                targetShapeElement = RemovePassThroughShapes(targetShapeElement); 
				
				// Get the ModelElement corresponding to the PresentationElement
				ModelElement sourceElement = sourceShapeElement.ModelElement;
                if (sourceElement == null) sourceElement = sourceShapeElement;
				
				ModelElement targetElement = targetShapeElement.ModelElement;

                if (targetElement == null) targetElement = targetShapeElement;

                CommentReferencesFlowElementsBuilder.Connect(sourceElement, targetElement);
			}
		}
		private class CommentConnectionConnectionType: CommentConnectionConnectionTypeBase
		{
			public CommentConnectionConnectionType() : base()
			{
				// No implementation needed
			}
		}
		#endregion // ConnectionType
	}
	#endregion
}
namespace ValraLix.Flow.DataFlow.Update
{
	/// <summary>
	/// UpdaterMessagePriority
	/// </summary>
	public enum UpdaterMessagePriority
	{
		/// <summary>
		/// Low
		/// </summary>
		Low,
		/// <summary>
		/// Normal
		/// </summary>
		Normal,
		/// <summary>
		/// High
		/// </summary>
		High,
		/// <summary>
		/// Error
		/// </summary>
		Error,
	}
}
namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.Linq;
	using System.Runtime.InteropServices;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;   
	using Microsoft.VisualStudio.Modeling.Validation;

    /// <summary>
    /// Service used by extensions to open a code block for editing.
    /// </summary>
    [Guid("C93FD556-DEA8-4d31-A462-CD02A2F5CE9B")]
    [ComVisible(true)] 
    public interface ICodeBlockEditor
    {
        /// <summary>
        /// Opens the given code block of a model for editing.
        /// </summary>
        void OpenCodeBlockEditor(CodeBlock codeblock, string modelName, Microsoft.VisualStudio.Shell.Interop.IVsHierarchy hierarchy);
    }

    /// <summary>
    /// Service type under which the ICodeBlockEditor service is offered.
    /// </summary>
    [Guid("5B0C4E2A-7D31-4F8E-9A62-3C1D8E0F4B17")]
    [ComVisible(true)]
    public interface SCodeBlockEditor
    {
    }
}
namespace ValraLix.Flow.DataFlow
{
	using System.ComponentModel;
	#region OperationKind
	/// <summary>
	/// Enumerates stored values for the domain enumeration OperationKind.
	/// </summary>
	public enum OperationKind
	{
		/// <summary>
		/// Logical negation.
		/// </summary>
		LogicalNot = 0,

		/// <summary>
		/// Logical conjunction.
		/// </summary>
		LogicalAnd = 1,

		/// <summary>
		/// Logical disjunction.
		/// </summary>
		LogicalOr = 2,

		/// <summary>
		/// Logical exclusive or.
		/// </summary>
		LogicalXor = 3,

		/// <summary>
		/// Constant true.
		/// </summary>
		True = 4,

		/// <summary>
		/// Constant false.
		/// </summary>
		False = 5,
	}
	#endregion
}
