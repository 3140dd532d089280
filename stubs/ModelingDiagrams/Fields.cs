// Stand-in for the Modeling SDK: shape fields (text, image and button fields), their anchoring and
// the association of a field with a domain property whose value it shows.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>Names a domain property a field shows (of the shape's element, or of the shape itself).</summary>
	public class AssociatedPropertyInfo
	{
		private readonly List<string> filteringValues = new List<string>();

		public AssociatedPropertyInfo(Guid propertyId) { PropertyId = propertyId; }

		public Guid PropertyId { get; private set; }

		/// <summary>True when the property belongs to the shape, not to the element the shape shows.</summary>
		public bool IsShapeProperty { get; set; }

		/// <summary>For a visibility association: the values (as text) for which the field is shown.</summary>
		public IList<string> FilteringValues { get { return filteringValues; } }
	}

	/// <summary>A named part of a shape that shows something (text, an image, a button).</summary>
	public abstract class ShapeField
	{
		private AssociatedPropertyInfo valueInfo;
		private AssociatedPropertyInfo visibilityInfo;

		protected ShapeField(string fieldName)
		{
			if (fieldName == null) throw new ArgumentNullException("fieldName");
			Name = fieldName;
			DefaultVisibility = true;
			DefaultSelectable = true;
			AnchoringBehavior = new AnchoringBehavior();
		}

		public string Name { get; private set; }
		public bool DefaultFocusable { get; set; }
		public bool DefaultSelectable { get; set; }
		public bool DefaultVisibility { get; set; }
		public AccessibleStates DefaultAccessibleState { get; set; }
		public AnchoringBehavior AnchoringBehavior { get; private set; }

		public AssociatedPropertyInfo AssociatedValueInfo { get { return valueInfo; } }
		public AssociatedPropertyInfo AssociatedVisibilityInfo { get { return visibilityInfo; } }

		public void AssociateValueWith(Store store, AssociatedPropertyInfo propertyInfo)
		{
			if (store == null) throw new ArgumentNullException("store");
			if (propertyInfo == null) throw new ArgumentNullException("propertyInfo");
			store.DomainDataDirectory.GetDomainProperty(propertyInfo.PropertyId);
			valueInfo = propertyInfo;
		}

		public void AssociateVisibilityWith(Store store, AssociatedPropertyInfo propertyInfo)
		{
			if (store == null) throw new ArgumentNullException("store");
			if (propertyInfo == null) throw new ArgumentNullException("propertyInfo");
			store.DomainDataDirectory.GetDomainProperty(propertyInfo.PropertyId);
			visibilityInfo = propertyInfo;
		}

		/// <summary>The value of the associated property for the shape; null when the field has none.</summary>
		public virtual object GetValue(ShapeElement parentShape)
		{
			return ReadProperty(parentShape, valueInfo);
		}

		/// <summary>Writes the associated property for the shape (inside a transaction).</summary>
		public virtual void SetValue(ShapeElement parentShape, object value)
		{
			if (parentShape == null) throw new ArgumentNullException("parentShape");
			if (valueInfo == null) throw new InvalidOperationException("Field " + Name + " is not associated with a property.");
			var element = valueInfo.IsShapeProperty ? parentShape : parentShape.ModelElement;
			if (element == null) return;
			var prop = element.Store.DomainDataDirectory.GetDomainProperty(valueInfo.PropertyId);
			prop.SetValue(element, value);
		}

		/// <summary>Whether the field shows on the shape: its default, or its visibility association.</summary>
		public virtual bool GetVisible(ShapeElement parentShape)
		{
			if (visibilityInfo == null) return DefaultVisibility;
			var value = ReadProperty(parentShape, visibilityInfo);
			string text = value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
			foreach (var f in visibilityInfo.FilteringValues)
				if (string.Equals(f, text, StringComparison.OrdinalIgnoreCase)) return true;
			return false;
		}

		private static object ReadProperty(ShapeElement shape, AssociatedPropertyInfo info)
		{
			if (shape == null) throw new ArgumentNullException("parentShape");
			if (info == null) return null;
			ModelElement element = info.IsShapeProperty ? shape : shape.ModelElement;
			if (element == null || element.IsDeleted) return null;
			var prop = element.Store.DomainDataDirectory.FindDomainProperty(info.PropertyId);
			if (prop == null || !element.GetDomainClass().IsDerivedFrom(prop.DomainClass)) return null;
			return prop.GetValue(element);
		}

		public override string ToString() { return GetType().Name + " " + Name; }
	}

	/// <summary>A field showing text: its associated property's value, else its default text.</summary>
	public class TextField : ShapeField
	{
		public TextField(string fieldName) : base(fieldName) { DefaultText = string.Empty; }

		public string DefaultText { get; set; }
		public bool DefaultAutoSize { get; set; }
		public bool DefaultMultipleLine { get; set; }
		public StyleSetResourceId DefaultFontId { get; set; }

		/// <summary>The text the field shows on the shape.</summary>
		public virtual string GetDisplayText(ShapeElement parentShape)
		{
			if (AssociatedValueInfo == null) return DefaultText;
			var value = GetValue(parentShape);
			return value == null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
		}

		/// <summary>Starts an in-place edit of the field on a shape (no editor control is shown).</summary>
		public void BeginEdit(DiagramItem item, DiagramClientView view)
		{
			OnBeginEdit(new DiagramItemEventArgs(view, item));
		}

		/// <summary>Ends the in-place edit; the new text is written to the associated property.</summary>
		public void EndEdit(DiagramItem item, DiagramClientView view, string newText)
		{
			if (item == null) throw new ArgumentNullException("item");
			if (newText != null && AssociatedValueInfo != null)
			{
				var shape = item.Shape;
				var store = shape.Store;
				if (store.TransactionActive) SetText(shape, newText);
				else
					using (var t = store.TransactionManager.BeginTransaction("Edit " + Name))
					{
						SetText(shape, newText);
						t.Commit();
					}
			}
			OnEndEdit(new DiagramItemEventArgs(view, item));
		}

		private void SetText(ShapeElement shape, string text)
		{
			var element = AssociatedValueInfo.IsShapeProperty ? shape : shape.ModelElement;
			if (element == null) return;
			var prop = element.Store.DomainDataDirectory.GetDomainProperty(AssociatedValueInfo.PropertyId);
			object value = text;
			if (prop.PropertyType != typeof(string))
				value = System.ComponentModel.TypeDescriptor.GetConverter(prop.PropertyType).ConvertFromString(null, CultureInfo.CurrentCulture, text);
			prop.SetValue(element, value);
		}

		protected virtual void OnBeginEdit(DiagramItemEventArgs e) { }

		protected virtual void OnEndEdit(DiagramItemEventArgs e) { }

		/// <summary>The control editing the field in place; the stand-in shows none, so null.</summary>
		public Control GetActiveInPlaceEditor(ShapeElement parentShape, DiagramClientView view)
		{
			return view == null ? null : view.InPlaceEditor;
		}
	}

	/// <summary>A field showing an image.</summary>
	public class ImageField : ShapeField
	{
		public ImageField(string fieldName) : base(fieldName) { }

		public Image DefaultImage { get; set; }

		/// <summary>The image the field shows: the associated property's value when it is an image, else the default image.</summary>
		public virtual Image GetDisplayImage(ShapeElement parentShape)
		{
			return GetValue(parentShape) as Image ?? DefaultImage;
		}
	}

	/// <summary>A button field with two states.</summary>
	public class ToggleButtonField : ShapeField
	{
		public ToggleButtonField(string fieldName) : base(fieldName) { }
	}

	/// <summary>The expand/collapse chevron of a shape.</summary>
	public class ChevronButtonField : ToggleButtonField
	{
		public ChevronButtonField(string fieldName) : base(fieldName) { }
	}

	/// <summary>How a field is anchored to the edges of its shape, and its minimum size.</summary>
	public class AnchoringBehavior
	{
		public enum Edge
		{
			Left = 0,
			Top = 1,
			Right = 2,
			Bottom = 3,
		}

		/// <summary>An anchor of one side of a field: the shape edge it follows and its distance from it.</summary>
		public sealed class Anchor
		{
			internal Anchor(Edge edge, double offset) { Edge = edge; Offset = offset; }
			public Edge Edge { get; private set; }
			public double Offset { get; private set; }
		}

		public double MinimumHeightInLines { get; set; }
		public double MinimumWidthInCharacters { get; set; }
		public Anchor LeftAnchor { get; private set; }
		public Anchor TopAnchor { get; private set; }
		public Anchor RightAnchor { get; private set; }
		public Anchor BottomAnchor { get; private set; }

		public void Clear()
		{
			LeftAnchor = TopAnchor = RightAnchor = BottomAnchor = null;
		}

		public void SetLeftAnchor(Edge edge, double offset) { LeftAnchor = new Anchor(edge, offset); }
		public void SetTopAnchor(Edge edge, double offset) { TopAnchor = new Anchor(edge, offset); }
		public void SetRightAnchor(Edge edge, double offset) { RightAnchor = new Anchor(edge, offset); }
		public void SetBottomAnchor(Edge edge, double offset) { BottomAnchor = new Anchor(edge, offset); }

		/// <summary>The field's rectangle inside a shape of the given bounds; null when the anchors do not decide it.</summary>
		public RectangleD? GetBounds(RectangleD shapeBounds)
		{
			if (LeftAnchor == null || TopAnchor == null || RightAnchor == null || BottomAnchor == null) return null;
			double l = Position(shapeBounds, LeftAnchor, 1), r = Position(shapeBounds, RightAnchor, -1);
			double t = Position(shapeBounds, TopAnchor, 1), b = Position(shapeBounds, BottomAnchor, -1);
			return new RectangleD(l, t, Math.Max(0, r - l), Math.Max(0, b - t));
		}

		private static double Position(RectangleD r, Anchor a, int inward)
		{
			switch (a.Edge)
			{
				case Edge.Left: return r.Left + a.Offset * inward;
				case Edge.Right: return r.Right + a.Offset * inward;
				case Edge.Top: return r.Top + a.Offset * inward;
				default: return r.Bottom + a.Offset * inward;
			}
		}
	}
}
