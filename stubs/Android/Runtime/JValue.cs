// Stand-in for Xamarin.Android's Android.Runtime.JValue: one argument of a JNI call (here a handle
// into JNIEnv's object table).
using System;

namespace Android.Runtime
{
	public struct JValue
	{
		internal readonly IntPtr l;

		public JValue (IntPtr value)
		{
			l = value;
		}

		public JValue (Java.Lang.Object value)
		{
			l = value == null ? IntPtr.Zero : value.Handle;
		}
	}
}
