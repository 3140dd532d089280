// Stand-in for the Modeling SDK: points, sizes and rectangles in diagram units (inches).
using System;
using System.ComponentModel;
using System.Globalization;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>A point in diagram units.</summary>
	[TypeConverter(typeof(PointDConverter))]
	public struct PointD : IEquatable<PointD>
	{
		public static readonly PointD Empty = new PointD(0, 0);

		public PointD(double x, double y) : this() { X = x; Y = y; }

		public double X { get; set; }
		public double Y { get; set; }
		public bool IsEmpty { get { return X == 0 && Y == 0; } }

		public void Offset(double dx, double dy) { X += dx; Y += dy; }

		public bool Equals(PointD other) { return X == other.X && Y == other.Y; }
		public override bool Equals(object obj) { return obj is PointD && Equals((PointD)obj); }
		public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() * 31); }
		public static bool operator ==(PointD a, PointD b) { return a.Equals(b); }
		public static bool operator !=(PointD a, PointD b) { return !a.Equals(b); }

		public override string ToString() { return GeometryText.Join(X, Y); }

		public static PointD Parse(string text)
		{
			var v = GeometryText.Split(text, 2);
			return new PointD(v[0], v[1]);
		}
	}

	/// <summary>A size in diagram units.</summary>
	[TypeConverter(typeof(SizeDConverter))]
	public struct SizeD : IEquatable<SizeD>
	{
		public static readonly SizeD Empty = new SizeD(0, 0);

		public SizeD(double width, double height) : this() { Width = width; Height = height; }

		public double Width { get; set; }
		public double Height { get; set; }
		public bool IsEmpty { get { return Width == 0 && Height == 0; } }

		public bool Equals(SizeD other) { return Width == other.Width && Height == other.Height; }
		public override bool Equals(object obj) { return obj is SizeD && Equals((SizeD)obj); }
		public override int GetHashCode() { return Width.GetHashCode() ^ (Height.GetHashCode() * 31); }
		public static bool operator ==(SizeD a, SizeD b) { return a.Equals(b); }
		public static bool operator !=(SizeD a, SizeD b) { return !a.Equals(b); }

		public override string ToString() { return GeometryText.Join(Width, Height); }

		public static SizeD Parse(string text)
		{
			var v = GeometryText.Split(text, 2);
			return new SizeD(v[0], v[1]);
		}
	}

	/// <summary>A rectangle in diagram units: location (top left) and size.</summary>
	[TypeConverter(typeof(RectangleDConverter))]
	public struct RectangleD : IEquatable<RectangleD>
	{
		public static readonly RectangleD Empty = new RectangleD(0, 0, 0, 0);

		public RectangleD(double x, double y, double width, double height) : this()
		{
			X = x; Y = y; Width = width; Height = height;
		}

		public RectangleD(PointD location, SizeD size) : this(location.X, location.Y, size.Width, size.Height) { }

		public double X { get; set; }
		public double Y { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }

		public double Left { get { return X; } }
		public double Top { get { return Y; } }
		public double Right { get { return X + Width; } }
		public double Bottom { get { return Y + Height; } }
		public PointD Location { get { return new PointD(X, Y); } set { X = value.X; Y = value.Y; } }
		public SizeD Size { get { return new SizeD(Width, Height); } set { Width = value.Width; Height = value.Height; } }
		public PointD Center { get { return new PointD(X + Width / 2, Y + Height / 2); } }
		public bool IsEmpty { get { return X == 0 && Y == 0 && Width == 0 && Height == 0; } }

		public bool Contains(PointD p) { return p.X >= Left && p.X <= Right && p.Y >= Top && p.Y <= Bottom; }

		public bool Contains(RectangleD r) { return r.Left >= Left && r.Right <= Right && r.Top >= Top && r.Bottom <= Bottom; }

		public bool IntersectsWith(RectangleD r) { return r.Left < Right && Left < r.Right && r.Top < Bottom && Top < r.Bottom; }

		public void Offset(double dx, double dy) { X += dx; Y += dy; }

		public void Inflate(double dx, double dy) { X -= dx; Y -= dy; Width += 2 * dx; Height += 2 * dy; }

		public static RectangleD Union(RectangleD a, RectangleD b)
		{
			double l = Math.Min(a.Left, b.Left), t = Math.Min(a.Top, b.Top);
			return new RectangleD(l, t, Math.Max(a.Right, b.Right) - l, Math.Max(a.Bottom, b.Bottom) - t);
		}

		public bool Equals(RectangleD other) { return X == other.X && Y == other.Y && Width == other.Width && Height == other.Height; }
		public override bool Equals(object obj) { return obj is RectangleD && Equals((RectangleD)obj); }
		public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() * 31) ^ (Width.GetHashCode() * 17) ^ (Height.GetHashCode() * 7); }
		public static bool operator ==(RectangleD a, RectangleD b) { return a.Equals(b); }
		public static bool operator !=(RectangleD a, RectangleD b) { return !a.Equals(b); }

		public override string ToString() { return GeometryText.Join(X, Y, Width, Height); }

		public static RectangleD Parse(string text)
		{
			var v = GeometryText.Split(text, 4);
			return new RectangleD(v[0], v[1], v[2], v[3]);
		}
	}

	/// <summary>The text form of the geometry values: invariant numbers separated by ", ".</summary>
	internal static class GeometryText
	{
		internal static string Join(params double[] values)
		{
			var parts = new string[values.Length];
			for (int i = 0; i < values.Length; i++) parts[i] = values[i].ToString("R", CultureInfo.InvariantCulture);
			return string.Join(", ", parts);
		}

		internal static double[] Split(string text, int count)
		{
			if (text == null) throw new ArgumentNullException("text");
			var parts = text.Split(',');
			if (parts.Length != count) throw new FormatException("Expected " + count + " numbers separated by commas: '" + text + "'.");
			var values = new double[count];
			for (int i = 0; i < count; i++) values[i] = double.Parse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
			return values;
		}
	}

	/// <summary>Converts the geometry structs to and from their invariant text form.</summary>
	public abstract class GeometryConverter<T> : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			var s = value as string;
			return s != null ? (object)Parse(s) : base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is T) return value.ToString();
			return base.ConvertTo(context, culture, value, destinationType);
		}

		protected abstract T Parse(string text);
	}

	public sealed class PointDConverter : GeometryConverter<PointD> { protected override PointD Parse(string text) { return PointD.Parse(text); } }
	public sealed class SizeDConverter : GeometryConverter<SizeD> { protected override SizeD Parse(string text) { return SizeD.Parse(text); } }
	public sealed class RectangleDConverter : GeometryConverter<RectangleD> { protected override RectangleD Parse(string text) { return RectangleD.Parse(text); } }
}
