// Stand-in for Xamarin.Android's Android.Runtime.JNINativeWrapper: the delegate a Java method's
// native callback runs (no native marshalling here, so the delegate itself).
using System;

namespace Android.Runtime
{
	public static class JNINativeWrapper
	{
		public static Delegate CreateDelegate (Delegate dlg)
		{
			return dlg;
		}
	}
}
