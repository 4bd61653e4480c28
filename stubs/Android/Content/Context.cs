// Stand-in for Android's android.content.Context (see README.md): the app's context; other parts
// of the stand-in add to it in files of their own.
using System;
using Android.Content.PM;
using Android.Runtime;

namespace Android.Content
{
	public partial class Context : Java.Lang.Object
	{
		PackageManager packageManager;

		public Context ()
		{
		}

		public Context (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>Stand-in only: the folder holding the app's Properties/AndroidManifest.xml,
		/// Resources/ and Assets/.</summary>
		public static string AppDirectory { get; set; } = AppContext.BaseDirectory;

		public virtual PackageManager PackageManager {
			get { return packageManager ??= new PackageManager (); }
		}

		public virtual string PackageName {
			get { return PackageManager.Manifest ().Attribute ("package")?.Value; }
		}
	}
}
