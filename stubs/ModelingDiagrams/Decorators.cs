// Stand-in for the Modeling SDK: decorators place a shape field on a shape or connector.
using System;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	public enum ShapeDecoratorPosition
	{
		Center = 0,
		InnerTopLeft = 1,
		InnerTopCenter = 2,
		InnerTopRight = 3,
		InnerMiddleLeft = 4,
		InnerMiddleRight = 5,
		InnerBottomLeft = 6,
		InnerBottomCenter = 7,
		InnerBottomRight = 8,
		OuterTopLeft = 9,
		OuterTopCenter = 10,
		OuterTopRight = 11,
		OuterMiddleLeft = 12,
		OuterMiddleRight = 13,
		OuterBottomLeft = 14,
		OuterBottomCenter = 15,
		OuterBottomRight = 16,
	}

	public enum ConnectorDecoratorPosition
	{
		SourceTop = 0,
		SourceBottom = 1,
		CenterTop = 2,
		CenterBottom = 3,
		TargetTop = 4,
		TargetBottom = 5,
	}

	/// <summary>Places a shape field on a shape; its name is the field's name.</summary>
	public abstract class Decorator
	{
		protected Decorator(ShapeField field, PointD offset)
		{
			if (field == null) throw new ArgumentNullException("field");
			Field = field;
			Offset = offset;
		}

		public ShapeField Field { get; private set; }
		public string Name { get { return Field.Name; } }
		public PointD Offset { get; private set; }

		/// <summary>Whether the decorator needs a shape of its own to sit on (outer positions do; the stand-in draws none).</summary>
		public virtual bool RequiresHost { get { return false; } }

		public virtual void ConfigureHostShape(ShapeElement parentShape) { }

		/// <summary>The shape the decorator sits on; null, since the stand-in makes no host shapes.</summary>
		public virtual NodeShape GetHostShape(ShapeElement parentShape) { return null; }

		public virtual void RepositionHostShape(NodeShape hostShape) { }

		/// <summary>Shows the value of a domain property in the decorator's field.</summary>
		public void AssociateValueWith(Store store, AssociatedPropertyInfo propertyInfo)
		{
			Field.AssociateValueWith(store, propertyInfo);
		}

		/// <summary>Shows the decorator only while a domain property has one of the filtering values.</summary>
		public void AssociateVisibilityWith(Store store, AssociatedPropertyInfo propertyInfo)
		{
			Field.AssociateVisibilityWith(store, propertyInfo);
		}

		/// <summary>Refreshes the shapes (of the given class) that show the element after the decorated value changed.</summary>
		public void UpdateDecoratorHostShapes(ModelElement element, Guid domainClassId)
		{
			if (element == null) throw new ArgumentNullException("element");
			foreach (var pel in PresentationViewsSubject.GetPresentation(element))
			{
				var shape = pel as ShapeElement;
				if (shape != null && !shape.IsDeleted && shape.GetDomainClass().IsDerivedFrom(domainClassId)) shape.Invalidate();
			}
		}

		/// <summary>The decorator's visibility on a shape.</summary>
		public bool IsVisible(ShapeElement parentShape) { return Field.GetVisible(parentShape); }

		public override string ToString() { return GetType().Name + " " + Name; }
	}

	/// <summary>A decorator at a position inside (or around) a node shape.</summary>
	public class ShapeDecorator : Decorator
	{
		public ShapeDecorator(ShapeField field, ShapeDecoratorPosition position, PointD offset) : base(field, offset)
		{
			Position = position;
		}

		public ShapeDecoratorPosition Position { get; private set; }

		public override bool RequiresHost { get { return false; } }
	}

	/// <summary>A decorator at a position along a connector.</summary>
	public class ConnectorDecorator : Decorator
	{
		public ConnectorDecorator(ShapeField field, ConnectorDecoratorPosition position, PointD offset) : base(field, offset)
		{
			Position = position;
		}

		public ConnectorDecoratorPosition Position { get; private set; }
	}

	/// <summary>The expand/collapse button of a shape: clicking it toggles the shape's expanded state.</summary>
	public class ExpandCollapseDecorator : ShapeDecorator
	{
		public ExpandCollapseDecorator(Store store, ToggleButtonField field, ShapeDecoratorPosition position, PointD offset)
			: base(field, position, offset)
		{
			Store = store;
		}

		public Store Store { get; private set; }

		/// <summary>Toggles the shape's expanded state, in a transaction of its own when none is open.</summary>
		public void Toggle(ShapeElement shape)
		{
			if (shape == null) throw new ArgumentNullException("shape");
			if (shape.Store.TransactionActive) shape.IsExpanded = !shape.IsExpanded;
			else
				using (var t = shape.Store.TransactionManager.BeginTransaction(shape.IsExpanded ? "Collapse" : "Expand"))
				{
					shape.IsExpanded = !shape.IsExpanded;
					t.Commit();
				}
		}
	}

	/// <summary>The end of a connector (arrow heads and the like).</summary>
	public class LinkDecorator
	{
		private static readonly LinkDecorator filledArrow = new LinkDecorator("FilledArrow");
		private static readonly LinkDecorator emptyArrow = new LinkDecorator("EmptyArrow");
		private static readonly LinkDecorator openArrow = new LinkDecorator("OpenArrow");
		private static readonly LinkDecorator filledDiamond = new LinkDecorator("FilledDiamond");
		private static readonly LinkDecorator emptyDiamond = new LinkDecorator("EmptyDiamond");

		protected LinkDecorator(string name) { Name = name; }

		public string Name { get; private set; }

		public static LinkDecorator DecoratorFilledArrow { get { return filledArrow; } }
		public static LinkDecorator DecoratorEmptyArrow { get { return emptyArrow; } }
		public static LinkDecorator DecoratorOpenArrow { get { return openArrow; } }
		public static LinkDecorator DecoratorFilledDiamond { get { return filledDiamond; } }
		public static LinkDecorator DecoratorEmptyDiamond { get { return emptyDiamond; } }

		public override string ToString() { return Name; }
	}
}
