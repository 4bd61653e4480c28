// Stand-in for Android's android.content.pm.PackageInfo: what the manifest says of a package.
namespace Android.Content.PM
{
	public partial class PackageInfo : Java.Lang.Object
	{
		public int VersionCode { get; set; }

		public string VersionName { get; set; }
	}
}
