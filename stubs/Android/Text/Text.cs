// Stand-in for Android's android.text: Html.FromHtml (the text of the HTML, tags dropped, entities
// decoded, <br> and </p> as line breaks) and the link movement method.
using System.Net;
using System.Text.RegularExpressions;
using Java.Lang;

namespace Android.Text
{
	public interface ISpanned : ICharSequence
	{
	}

	class SpannedString : Object, ISpanned
	{
		readonly string text;

		internal SpannedString (string text)
		{
			this.text = text;
		}

		public override string ToString () => text;
	}

	public static class Html
	{
		public static ISpanned FromHtml (string source)
		{
			var s = Regex.Replace (source ?? "", @"\s+", " ");
			s = Regex.Replace (s, @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase);
			s = WebUtility.HtmlDecode (Regex.Replace (s, "<[^>]*>", ""));
			return new SpannedString (s.Trim ());
		}
	}
}

namespace Android.Text.Method
{
	public interface IMovementMethod
	{
	}

	public class LinkMovementMethod : Object, IMovementMethod
	{
		public static IMovementMethod Instance { get; } = new LinkMovementMethod ();
	}
}
