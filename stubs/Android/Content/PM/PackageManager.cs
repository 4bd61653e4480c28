// Stand-in for Android's android.content.pm.PackageManager: knows the installed packages, the
// app, from its manifest {Context.AppDirectory}/Properties/AndroidManifest.xml, and the system
// ("android", the device's share target).
using System;
using System.IO;
using System.Xml.Linq;

namespace Android.Content.PM
{
	public partial class PackageManager : Java.Lang.Object
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

		internal static XElement Manifest ()
		{
			return XDocument.Load (Path.Combine (Context.AppDirectory, "Properties", "AndroidManifest.xml")).Root;
		}

		static XElement PackageManifest (string packageName)
		{
			var manifest = Manifest ();
			// Only the app's own package is known here; Android finds any installed package and
			// throws only for absent ones.
			if (packageName != manifest.Attribute ("package")?.Value)
				throw new NameNotFoundException (packageName);
			return manifest;
		}

		/// <summary>
		/// flags is ignored in this stub.
		/// </summary>
		public virtual PackageInfo GetPackageInfo (string packageName, int flags)
		{
			var manifest = PackageManifest (packageName);
			return new PackageInfo {
				VersionCode = (int?) manifest.Attribute (android + "versionCode") ?? 0,
				VersionName = (string) manifest.Attribute (android + "versionName"),
			};
		}

		public virtual ApplicationInfo GetApplicationInfo (string packageName, int flags)
		{
			if (packageName == "android")
				return new ApplicationInfo { PackageName = packageName, Label = "Android System" };
			var application = PackageManifest (packageName).Element ("application");
			return new ApplicationInfo {
				PackageName = packageName,
				Label = (string) application?.Attribute (android + "label"),
			};
		}

		public virtual string GetApplicationLabel (ApplicationInfo info)
		{
			return info.Label ?? info.PackageName;
		}

		public class NameNotFoundException : System.Exception
		{
			public NameNotFoundException (string name) : base (name)
			{
			}
		}
	}
}
