// Stand-in for Xamarin.Android's Android.Content.PM.ConfigChanges: the configuration changes an
// activity handles itself (android:configChanges).
using System;

namespace Android.Content.PM
{
	[Flags]
	public enum ConfigChanges
	{
		Orientation = 128,
		ScreenSize = 1024,
	}
}
