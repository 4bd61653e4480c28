// Stand-in for Android's android.widget views: they keep their state (text, typeface, image) for
// the app and the stand-in device; layouts hold their children; Toast shows on the device. A text
// view with android:autoLink opens the first mail address or phone number of its text on a tap.
using System;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
	public class TextView : View
	{
		public sealed class BufferType : Java.Lang.Object
		{
			public static readonly BufferType Normal = new BufferType ();
		}

		public TextView (Context context) : base (context)
		{
		}

		public TextView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
			Text = context.Resources.Resolve (Attributes ["text"]) ?? "";
			Hint = context.Resources.Resolve (Attributes ["hint"]);
			if (Attributes ["textStyle"]?.Contains ("bold") == true)
				Typeface = Typeface.DefaultBold;
			AutoLink = Attributes ["autoLink"];
		}

		internal string AutoLink { get; }

		public string Text { get; set; } = "";
		public string Hint { get; set; }
		public Typeface Typeface { get; private set; } = Typeface.Default;
		public IMovementMethod MovementMethod { get; set; }

		public ICharSequence TextFormatted {
			get => new Android.Text.SpannedString (Text);
			set => Text = value?.ToString () ?? "";
		}

		public void SetText (string text, BufferType type) => Text = text ?? "";

		public void SetText (int resid) => Text = Context.Resources.GetString (resid);

		public void SetTypeface (Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create (tf, style);

		// A tap on the text's first link of the autoLink kinds, written as Linkify writes it.
		internal void OpenLink ()
		{
			if (AutoLink == null)
				return;
			var mail = Regex.Match (AutoLink.Contains ("email") ? Text : "", @"[a-zA-Z0-9+._%\-]{1,256}@[a-zA-Z0-9][a-zA-Z0-9\-]{0,64}(\.[a-zA-Z0-9][a-zA-Z0-9\-]{0,25})+");
			var phone = Regex.Match (AutoLink.Contains ("phone") ? Text : "", @"(\+[0-9]+[\- .]*)?(\([0-9]+\)[\- .]*)?([0-9][0-9\- .]+[0-9])");
			if (!mail.Success && !phone.Success)
				return;
			var link = mail.Success && (!phone.Success || mail.Index < phone.Index) ? "mailto:" + mail.Value : "tel:" + Regex.Replace (phone.Value, "[^+0-9]", "");
			Context.StartActivity (new Intent (Intent.ActionView, Android.Net.Uri.Parse (link)));
		}

		internal override string Describe () => "\"" + Text.Replace ("\n", "\\n") + "\"" + (Typeface.IsBold ? " (bold)" : "");
	}

	public class EditText : TextView
	{
		public EditText (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		internal override string Describe () => "edit " + base.Describe () + (Text == "" && Hint != null ? " hint \"" + Hint + "\"" : "");
	}

	public class Button : TextView
	{
		public Button (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		internal override string Describe () => "button " + base.Describe ();
	}

	public class ImageView : View
	{
		public sealed class ScaleType : Java.Lang.Object
		{
			public static readonly ScaleType CenterCrop = new ScaleType ();
		}

		public ImageView (Context context) : base (context)
		{
		}

		public ImageView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
			var src = Attributes ["src"];
			if (src != null && src.StartsWith ("@drawable/"))
				Drawable = context.Resources.GetDrawable (Content.Res.Resources.ReferenceId (src));
		}

		public ImageView (Context context, IAttributeSet attrs, int defStyle) : this (context, attrs)
		{
		}

		public ImageView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public Drawable Drawable { get; private set; }

		public void SetImageDrawable (Drawable drawable) => Drawable = drawable;

		public void SetImageResource (int resId) => Drawable = Context.Resources.GetDrawable (resId);

		/// <summary>
		/// Ignores the scale type; Android uses it to fit the drawable into the view.
		/// </summary>
		public void SetScaleType (ScaleType scaleType)
		{
		}

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			int w = Drawable?.IntrinsicWidth ?? -1, h = Drawable?.IntrinsicHeight ?? -1;
			if (w <= 0 || h <= 0) {
				base.OnMeasure (widthMeasureSpec, heightMeasureSpec);
				return;
			}
			int Size (int size, int spec) => MeasureSpec.GetMode (spec) == MeasureSpecMode.Exactly ? MeasureSpec.GetSize (spec)
				: MeasureSpec.GetMode (spec) == MeasureSpecMode.AtMost ? System.Math.Min (size, MeasureSpec.GetSize (spec)) : size;
			SetMeasuredDimension (Size (w, widthMeasureSpec), Size (h, heightMeasureSpec));
		}

		internal override Bitmap Snapshot () => (Drawable as BitmapDrawable)?.Bitmap ?? base.Snapshot ();

		internal override string Describe () => "[" + (Drawable?.ToString () ?? "") + "]";
	}

	public class ImageButton : ImageView
	{
		public ImageButton (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
	}

	public class ProgressBar : View
	{
		public ProgressBar (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		internal override string Describe () => "(progress)";
	}

	public enum Orientation
	{
		Vertical = 1,
	}

	public class LinearLayout : ViewGroup
	{
		public new class LayoutParams : ViewGroup.LayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height)
			{
			}
		}

		/// <summary>
		/// Stored but never used to place children here.
		/// </summary>
		public Orientation Orientation { get; set; }

		public LinearLayout (Context context) : base (context)
		{
		}

		public LinearLayout (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
	}

	public class FrameLayout : ViewGroup
	{
		public new class LayoutParams : ViewGroup.LayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height)
			{
			}
		}

		public FrameLayout (Context context) : base (context)
		{
		}

		public FrameLayout (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
	}

	public enum ToastLength
	{
		Short = 0,
	}

	public class Toast : Java.Lang.Object
	{
		string text;

		/// <summary>
		/// The duration is ignored here; Android uses it for how long the toast shows.
		/// </summary>
		public static Toast MakeText (Context context, string text, ToastLength duration) => new Toast { text = text };

		public static Toast MakeText (Context context, int resId, ToastLength duration) => new Toast { text = context.Resources.GetString (resId) };

		public void Show () => Device.Device.Emit ("toast", text);
	}

	public class ShareActionProvider : ActionProvider
	{
		public class ShareTargetSelectedEventArgs : EventArgs
		{
			public ShareTargetSelectedEventArgs (Intent intent)
			{
				Intent = intent;
			}

			public Intent Intent { get; }
		}

		public ShareActionProvider (Context context) : base (context)
		{
		}

		internal Intent ShareIntent { get; private set; }

		public event EventHandler<ShareTargetSelectedEventArgs> ShareTargetSelected;

		public void SetShareIntent (Intent shareIntent) => ShareIntent = shareIntent;

		// The user picks a target: the stand-in device's only one, the system's share handler.
		internal void Share (Context context)
		{
			var intent = ShareIntent.Marshal ();
			intent.Component = new ComponentName ("android", "android.intent.action.SEND");
			ShareTargetSelected?.Invoke (this, new ShareTargetSelectedEventArgs (intent));
			Device.Device.Leave (ShareIntent);
		}
	}
}
