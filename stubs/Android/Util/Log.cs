// Stand-in for Android's android.util.Log (lines go to the stand-in device's log) and IAttributeSet
// (the attributes of a view element in a layout file).
using System;
using System.Xml.Linq;

namespace Android.Util
{
	public static class Log
	{
		static int Write (char level, string tag, string msg)
		{
			Device.Device.Emit ("log", level + "/" + tag + ": " + msg);
			return 0;
		}

		public static int Debug (string tag, string msg) => Write ('D', tag, msg);
		public static int Debug (string tag, string format, params object [] args) => Write ('D', tag, string.Format (format, args));
		public static int Info (string tag, string msg) => Write ('I', tag, msg);
		public static int Error (string tag, string msg) => Write ('E', tag, msg);
	}

	public interface IAttributeSet
	{
	}

	class AttributeSet : IAttributeSet
	{
		internal static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";
		readonly XElement element;

		internal AttributeSet (XElement element)
		{
			this.element = element;
		}

		internal string this [string name] => (string) element.Attribute (Android + name);
	}
}
