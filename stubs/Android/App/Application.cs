// Stand-in for Android's android.app.Application (see README.md).
using System;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
	public partial class Application : Context
	{
		/// <summary>The running application, set by the stand-in device when it starts the app.</summary>
		public static Context Context { get; set; }

		public Application ()
		{
		}

		public Application (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public virtual void OnCreate ()
		{
		}
	}
}
