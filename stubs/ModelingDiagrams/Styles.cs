// Stand-in for the Modeling SDK: style sets (brush, pen and font settings by resource id), the
// standard resource ids, shape geometries and the image helper. Painting is not rebuilt: the
// settings are kept and can be read back, and the GDI objects are made from them on request.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>Names a brush, pen or font in a style set.</summary>
	public sealed class StyleSetResourceId : IEquatable<StyleSetResourceId>
	{
		public StyleSetResourceId(string nameSpace, string name)
		{
			if (name == null) throw new ArgumentNullException("name");
			NameSpace = nameSpace ?? string.Empty;
			Name = name;
		}

		public string NameSpace { get; private set; }
		public string Name { get; private set; }

		public bool Equals(StyleSetResourceId other)
		{
			return other != null && other.NameSpace == NameSpace && other.Name == Name;
		}

		public override bool Equals(object obj) { return Equals(obj as StyleSetResourceId); }
		public override int GetHashCode() { return NameSpace.GetHashCode() ^ Name.GetHashCode(); }
		public override string ToString() { return NameSpace.Length == 0 ? Name : NameSpace + "." + Name; }
	}

	/// <summary>Settings of a brush.</summary>
	public class BrushSettings
	{
		public BrushSettings() { Color = Color.White; }
		public BrushSettings(BrushSettings other) { Color = other.Color; }
		public Color Color { get; set; }
		public Brush CreateBrush() { return new SolidBrush(Color); }
	}

	/// <summary>Settings of a pen.</summary>
	public class PenSettings
	{
		public PenSettings() { Color = Color.Black; Width = 0.01F; DashStyle = DashStyle.Solid; }
		public PenSettings(PenSettings other) { Color = other.Color; Width = other.Width; DashStyle = other.DashStyle; }
		public Color Color { get; set; }
		public float Width { get; set; }
		public DashStyle DashStyle { get; set; }
		public Pen CreatePen() { return new Pen(Color, Width) { DashStyle = DashStyle }; }
	}

	/// <summary>Settings of a font; the size is in inches (points / 72).</summary>
	public class FontSettings
	{
		public FontSettings() { Name = "Tahoma"; Size = 8F / 72F; Style = FontStyle.Regular; }
		public FontSettings(FontSettings other) { Name = other.Name; Size = other.Size; Style = other.Style; }
		public string Name { get; set; }
		public float Size { get; set; }
		public FontStyle Style { get; set; }
		public Font CreateFont() { return new Font(Name, Size, Style, GraphicsUnit.Inch); }
	}

	/// <summary>
	/// Brushes, pens and fonts by resource id. A style set may be based on another one: what it does
	/// not override itself is read from its base.
	/// </summary>
	public class StyleSet
	{
		private readonly StyleSet basedOn;
		private readonly Dictionary<StyleSetResourceId, BrushSettings> brushes = new Dictionary<StyleSetResourceId, BrushSettings>();
		private readonly Dictionary<StyleSetResourceId, PenSettings> pens = new Dictionary<StyleSetResourceId, PenSettings>();
		private readonly Dictionary<StyleSetResourceId, FontSettings> fonts = new Dictionary<StyleSetResourceId, FontSettings>();

		public StyleSet() { }

		public StyleSet(StyleSet basedOn) { this.basedOn = basedOn; }

		public StyleSet BasedOn { get { return basedOn; } }

		public void AddBrush(StyleSetResourceId id, StyleSetResourceId baseId, BrushSettings settings)
		{
			CheckId(id);
			var b = settings != null ? new BrushSettings(settings) : (GetBrushSettings(baseId) ?? new BrushSettings());
			brushes[id] = b;
		}

		public void AddPen(StyleSetResourceId id, StyleSetResourceId baseId, PenSettings settings)
		{
			CheckId(id);
			var p = settings != null ? new PenSettings(settings) : (GetPenSettings(baseId) ?? new PenSettings());
			pens[id] = p;
		}

		/// <summary>Adds a font; settings left at their defaults are taken from the base font.</summary>
		public void AddFont(StyleSetResourceId id, StyleSetResourceId baseId, FontSettings settings)
		{
			CheckId(id);
			var baseFont = baseId == null ? null : GetFontSettings(baseId);
			var f = baseFont != null ? new FontSettings(baseFont) : new FontSettings();
			if (settings != null)
			{
				f.Size = settings.Size;
				f.Style = settings.Style;
				if (!string.IsNullOrEmpty(settings.Name)) f.Name = settings.Name;
			}
			fonts[id] = f;
		}

		public void OverrideBrush(StyleSetResourceId id, BrushSettings settings)
		{
			CheckId(id);
			if (settings == null) throw new ArgumentNullException("settings");
			brushes[id] = new BrushSettings(settings);
		}

		public void OverridePen(StyleSetResourceId id, PenSettings settings)
		{
			CheckId(id);
			if (settings == null) throw new ArgumentNullException("settings");
			pens[id] = new PenSettings(settings);
		}

		public void OverrideFont(StyleSetResourceId id, FontSettings settings)
		{
			CheckId(id);
			if (settings == null) throw new ArgumentNullException("settings");
			fonts[id] = new FontSettings(settings);
		}

		/// <summary>A copy of the brush settings this set (or a set it is based on) gives the id; null when none.</summary>
		public BrushSettings GetOverriddenBrushSettings(StyleSetResourceId id)
		{
			var b = GetBrushSettings(id);
			return b == null ? null : new BrushSettings(b);
		}

		public PenSettings GetOverriddenPenSettings(StyleSetResourceId id)
		{
			var p = GetPenSettings(id);
			return p == null ? null : new PenSettings(p);
		}

		public FontSettings GetOverriddenFontSettings(StyleSetResourceId id)
		{
			var f = GetFontSettings(id);
			return f == null ? null : new FontSettings(f);
		}

		internal BrushSettings GetBrushSettings(StyleSetResourceId id)
		{
			if (id == null) return null;
			BrushSettings b;
			if (brushes.TryGetValue(id, out b)) return b;
			return basedOn != null ? basedOn.GetBrushSettings(id) : DiagramBrushes.Default(id);
		}

		internal PenSettings GetPenSettings(StyleSetResourceId id)
		{
			if (id == null) return null;
			PenSettings p;
			if (pens.TryGetValue(id, out p)) return p;
			return basedOn != null ? basedOn.GetPenSettings(id) : DiagramPens.Default(id);
		}

		internal FontSettings GetFontSettings(StyleSetResourceId id)
		{
			if (id == null) return null;
			FontSettings f;
			if (fonts.TryGetValue(id, out f)) return f;
			return basedOn != null ? basedOn.GetFontSettings(id) : DiagramFonts.Default(id);
		}

		/// <summary>
		/// Each call here makes a new GDI object from the settings, and the caller owns it. In the
		/// Modeling SDK, the style set keeps and reuses the brushes, pens and fonts it hands out.
		/// </summary>
		public Brush GetBrush(StyleSetResourceId id) { var b = GetBrushSettings(id); return b == null ? null : b.CreateBrush(); }
		public Pen GetPen(StyleSetResourceId id) { var p = GetPenSettings(id); return p == null ? null : p.CreatePen(); }
		public Font GetFont(StyleSetResourceId id) { var f = GetFontSettings(id); return f == null ? null : f.CreateFont(); }

		private static void CheckId(StyleSetResourceId id)
		{
			if (id == null) throw new ArgumentNullException("id");
		}
	}

	/// <summary>The standard brush ids.</summary>
	public static class DiagramBrushes
	{
		private static readonly StyleSetResourceId shapeBackground = new StyleSetResourceId(string.Empty, "ShapeBackground");
		private static readonly StyleSetResourceId shapeText = new StyleSetResourceId(string.Empty, "ShapeText");
		private static readonly StyleSetResourceId diagramBackground = new StyleSetResourceId(string.Empty, "DiagramBackground");
		private static readonly StyleSetResourceId connectionLineDecorator = new StyleSetResourceId(string.Empty, "ConnectionLineDecoratorBrush");

		public static StyleSetResourceId ShapeBackground { get { return shapeBackground; } }
		public static StyleSetResourceId ShapeText { get { return shapeText; } }
		public static StyleSetResourceId DiagramBackground { get { return diagramBackground; } }
		public static StyleSetResourceId ConnectionLineDecorator { get { return connectionLineDecorator; } }

		internal static BrushSettings Default(StyleSetResourceId id)
		{
			if (id.Equals(shapeText) || id.Equals(connectionLineDecorator)) return new BrushSettings { Color = Color.Black };
			if (id.Equals(shapeBackground) || id.Equals(diagramBackground)) return new BrushSettings { Color = Color.White };
			return null;
		}
	}

	/// <summary>The standard pen ids.</summary>
	public static class DiagramPens
	{
		private static readonly StyleSetResourceId connectionLine = new StyleSetResourceId(string.Empty, "ConnectionLine");
		private static readonly StyleSetResourceId connectionLineDecorator = new StyleSetResourceId(string.Empty, "ConnectionLineDecorator");
		private static readonly StyleSetResourceId shapeOutline = new StyleSetResourceId(string.Empty, "ShapeOutline");
		private static readonly StyleSetResourceId swimlaneSeparator = new StyleSetResourceId(string.Empty, "SwimlaneSeparator");

		public static StyleSetResourceId ConnectionLine { get { return connectionLine; } }
		public static StyleSetResourceId ConnectionLineDecorator { get { return connectionLineDecorator; } }
		public static StyleSetResourceId ShapeOutline { get { return shapeOutline; } }
		public static StyleSetResourceId SwimlaneSeparator { get { return swimlaneSeparator; } }

		internal static PenSettings Default(StyleSetResourceId id)
		{
			if (id.Equals(connectionLine) || id.Equals(connectionLineDecorator) || id.Equals(shapeOutline) || id.Equals(swimlaneSeparator))
				return new PenSettings();
			return null;
		}
	}

	/// <summary>The standard font ids.</summary>
	public static class DiagramFonts
	{
		private static readonly StyleSetResourceId shapeText = new StyleSetResourceId(string.Empty, "ShapeTextFont");

		public static StyleSetResourceId ShapeText { get { return shapeText; } }

		internal static FontSettings Default(StyleSetResourceId id)
		{
			return id.Equals(shapeText) ? new FontSettings() : null;
		}
	}

	/// <summary>The outline of a shape.</summary>
	public class ShapeGeometry
	{
		public ShapeGeometry(string name) { Name = name; }

		public string Name { get; private set; }

		/// <summary>Whether the point (in the shape's absolute coordinates) lies on or in the shape.</summary>
		public virtual bool HitTest(ShapeElement shape, PointD point)
		{
			return shape.AbsoluteBounds.Contains(point);
		}

		public virtual GraphicsPath GetPath(RectangleD bounds)
		{
			var path = new GraphicsPath();
			path.AddRectangle(new RectangleF((float)bounds.X, (float)bounds.Y, (float)bounds.Width, (float)bounds.Height));
			return path;
		}

		public override string ToString() { return Name; }
	}

	/// <summary>The standard geometries.</summary>
	public static class ShapeGeometries
	{
		private static readonly ShapeGeometry rectangle = new ShapeGeometry("Rectangle");
		/// <summary>
		/// In this stub every geometry, the rounded rectangle included, hit-tests and draws as the
		/// plain rectangle of the shape's bounds. In the Modeling SDK, the rounded rectangle
		/// geometry rounds its corners.
		/// </summary>
		private static readonly ShapeGeometry roundedRectangle = new ShapeGeometry("RoundedRectangle");
		private static readonly ShapeGeometry line = new ShapeGeometry("Line");

		public static ShapeGeometry Rectangle { get { return rectangle; } }
		public static ShapeGeometry RoundedRectangle { get { return roundedRectangle; } }
		public static ShapeGeometry Line { get { return line; } }
	}

	/// <summary>Turns a resource object into an image.</summary>
	public static class ImageHelper
	{
		/// <summary>
		/// The image a resource holds: an <see cref="Image"/> as it is, an icon as a bitmap, the bytes
		/// of an image file decoded; null for null.
		/// </summary>
		public static Image GetImage(object imageObject)
		{
			if (imageObject == null) return null;
			var image = imageObject as Image;
			if (image != null) return image;
			var icon = imageObject as Icon;
			if (icon != null) return icon.ToBitmap();
			var bytes = imageObject as byte[];
			if (bytes != null)
			{
				using (var ms = new System.IO.MemoryStream(bytes))
					return new Bitmap(Image.FromStream(ms));
			}
			var stream = imageObject as System.IO.Stream;
			if (stream != null) return Image.FromStream(stream);
			throw new ArgumentException("Not an image: " + imageObject.GetType().FullName, "imageObject");
		}
	}
}
