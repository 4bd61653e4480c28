// Stand-in for Android's android.graphics: Color, Paint, Canvas (records what is drawn), RectF, Point,
// Bitmap (keeps its encoded bytes and size), BitmapFactory, Typeface; and the drawables.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content.Res;

namespace Android.Graphics
{
	public struct Color
	{
		readonly int argb;

		public Color (int argb)
		{
			this.argb = argb;
		}

		public static Color Black => new Color (unchecked ((int) 0xff000000));
		public static Color White => new Color (unchecked ((int) 0xffffffff));
		public static Color LightGray => new Color (unchecked ((int) 0xffd3d3d3));
		public static Color Transparent => new Color (0);

		public override string ToString () => "#" + argb.ToString ("x8");
	}

	[Flags]
	public enum PaintFlags
	{
		AntiAlias = 1,
	}

	public class Paint : Java.Lang.Object
	{
		public sealed class Style : Java.Lang.Object
		{
			public static readonly Style Fill = new Style ();
		}

		public Paint ()
		{
		}

		/// <summary>
		/// The flags are ignored in this stub, whereas Android's Paint constructor sets them, so
		/// AntiAlias has no effect here.
		/// </summary>
		public Paint (PaintFlags flags)
		{
		}

		public Color Color { get; set; }
		public float StrokeWidth { get; set; }
		public float TextSize { get; set; }

		/// <summary>
		/// Does nothing in this stub, whereas Android's Paint keeps the style for later drawing.
		/// </summary>
		public void SetStyle (Style style)
		{
		}
	}

	public class RectF : Java.Lang.Object
	{
		public float Left, Top, Right, Bottom;

		public RectF (float left, float top, float right, float bottom)
		{
			(Left, Top, Right, Bottom) = (left, top, right, bottom);
		}

		public override string ToString () => $"({Left},{Top},{Right},{Bottom})";
	}

	public class Point : Java.Lang.Object
	{
		public int X, Y;
	}

	// Records each drawing call, in order.
	public class Canvas : Java.Lang.Object
	{
		public Canvas (int width, int height)
		{
			Width = width;
			Height = height;
		}

		public int Width { get; }
		public int Height { get; }
		public List<string> Drawn { get; } = new List<string> ();

		public void DrawRect (RectF rect, Paint paint) => Drawn.Add ("rect " + rect + " " + paint.Color);
		public void DrawOval (RectF rect, Paint paint) => Drawn.Add ("oval " + rect + " " + paint.Color);
		public void DrawLine (float startX, float startY, float stopX, float stopY, Paint paint) => Drawn.Add ($"line ({startX},{startY},{stopX},{stopY}) {paint.Color}");
		public void DrawText (string text, float x, float y, Paint paint) => Drawn.Add ($"text \"{text}\" ({x},{y}) {paint.Color}");
	}

	public sealed class Bitmap : Java.Lang.Object
	{
		public sealed class CompressFormat : Java.Lang.Object
		{
			public static readonly CompressFormat Jpeg = new CompressFormat ();
		}

		internal byte [] Bytes;

		public int Width { get; private set; }
		public int Height { get; private set; }

		public static Bitmap CreateBitmap (Bitmap source) => new Bitmap { Bytes = source.Bytes, Width = source.Width, Height = source.Height };

		internal static Bitmap CreateBitmap (int width, int height, byte [] bytes) => new Bitmap { Width = width, Height = height, Bytes = bytes ?? new byte [0] };

		// Writes the image's bytes as they were decoded from.
		public bool Compress (CompressFormat format, int quality, Stream stream)
		{
			// Format and quality are ignored here, unlike Android, which re-encodes the pixels in
			// the given format at that quality.
			stream.Write (Bytes, 0, Bytes.Length);
			return true;
		}

		public override string ToString () => $"bitmap {Width}x{Height}";
	}

	public static class BitmapFactory
	{
		// A bitmap of a PNG, GIF or JPEG image (its size read from the header), or null for other data.
		public static Bitmap DecodeByteArray (byte [] data, int offset, int length)
		{
			// Android also decodes formats such as WebP and BMP, which give null in this stub.
			var b = new byte [length];
			Array.Copy (data, offset, b, 0, length);
			int w = 0, h = 0;
			if (length > 24 && b [0] == 0x89 && b [1] == 'P') {
				w = b [16] << 24 | b [17] << 16 | b [18] << 8 | b [19];
				h = b [20] << 24 | b [21] << 16 | b [22] << 8 | b [23];
			} else if (length > 10 && b [0] == 'G' && b [1] == 'I' && b [2] == 'F') {
				w = b [6] | b [7] << 8;
				h = b [8] | b [9] << 8;
			} else if (length > 4 && b [0] == 0xff && b [1] == 0xd8) {
				for (int i = 2; i + 9 < length && b [i] == 0xff; i += 2 + (b [i + 2] << 8 | b [i + 3])) {
					if (b [i + 1] >= 0xc0 && b [i + 1] <= 0xcf && b [i + 1] != 0xc4 && b [i + 1] != 0xc8 && b [i + 1] != 0xcc) {
						h = b [i + 5] << 8 | b [i + 6];
						w = b [i + 7] << 8 | b [i + 8];
						break;
					}
				}
			}
			return w > 0 && h > 0 ? Bitmap.CreateBitmap (w, h, b) : null;
		}

		public static Bitmap DecodeFile (string pathName) => File.Exists (pathName) ? DecodeByteArray (File.ReadAllBytes (pathName), 0, (int) new FileInfo (pathName).Length) : null;
	}

	public enum TypefaceStyle
	{
		Normal = 0,
		Bold = 1,
	}

	public class Typeface : Java.Lang.Object
	{
		readonly string name;

		Typeface (string name, TypefaceStyle style)
		{
			this.name = name;
			Style = style;
		}

		public static readonly Typeface Default = new Typeface ("sans-serif", TypefaceStyle.Normal);
		public static readonly Typeface DefaultBold = new Typeface ("sans-serif", TypefaceStyle.Bold);

		public TypefaceStyle Style { get; }
		public bool IsBold => Style == TypefaceStyle.Bold;

		public static Typeface Create (Typeface family, TypefaceStyle style) => new Typeface ((family ?? Default).name, style);

		// The font file must be there, as on Android ("Font asset not found").
		public static Typeface CreateFromAsset (AssetManager mgr, string path)
		{
			try {
				mgr.Open (path).Dispose ();
			} catch (Java.IO.IOException) {
				throw new Java.Lang.RuntimeException ("Font asset not found " + path);
			}
			return new Typeface (path, TypefaceStyle.Normal);
		}

		public override string ToString () => name;
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		// The resource name or URL it came from, shown by the stand-in device.
		public string Source { get; set; }
		public virtual int IntrinsicWidth => -1;
		public virtual int IntrinsicHeight => -1;

		public override string ToString () => Source ?? GetType ().Name;
	}

	public class BitmapDrawable : Drawable
	{
		public BitmapDrawable (Resources res, Bitmap bitmap)
		{
			// The Resources argument is ignored in this stub, while Android uses it to set the
			// drawable's target density.
			Bitmap = bitmap;
		}

		public Bitmap Bitmap { get; }
		/// <summary>
		/// The raw bitmap size, with none of the density scaling Android applies.
		/// </summary>
		public override int IntrinsicWidth => Bitmap.Width;
		public override int IntrinsicHeight => Bitmap.Height;

		public override string ToString () => Source ?? Bitmap.ToString ();
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable (Color color)
		{
			Color = color;
		}

		public Color Color { get; }

		public override string ToString () => Source ?? "color " + Color;
	}
}
