// Stand-in for Android's android.content.pm.ApplicationInfo: the <application> of a manifest.
namespace Android.Content.PM
{
	public partial class ApplicationInfo : Java.Lang.Object
	{
		public string PackageName { get; set; }

		// The android:label as written (PackageManager.GetApplicationLabel reads it).
		internal string Label { get; set; }
	}
}
