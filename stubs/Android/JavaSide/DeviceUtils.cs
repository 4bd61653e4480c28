// Stand-in for the Java class net.hockeyapp.android.utils.DeviceUtils of HockeyApp (the Java side
// that NetHockeyappAndroidUtils' binding calls through JNIEnv): a context's app label and version code.
using Android.Content;
using Android.Runtime;

namespace Android.JavaSide
{
	[Register ("net/hockeyapp/android/utils/DeviceUtils")]
	class DeviceUtils
	{
		[Register ("net/hockeyapp/android/utils/DeviceUtils$DeviceUtilsHolder")]
		public static class DeviceUtilsHolder
		{
			public static DeviceUtils INSTANCE = new DeviceUtils ();
		}

		public static DeviceUtils getInstance ()
		{
			return DeviceUtilsHolder.INSTANCE;
		}

		public string getAppName (Context context)
		{
			var manager = context.PackageManager;
			return manager.GetApplicationLabel (manager.GetApplicationInfo (context.PackageName, 0));
		}

		public int getCurrentVersionCode (Context context)
		{
			return context.PackageManager.GetPackageInfo (context.PackageName, 0).VersionCode;
		}
	}
}
