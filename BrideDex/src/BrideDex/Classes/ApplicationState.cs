/*
 * Configures the analytics tracker once at process start, handing it this application as context,
 * its server and account settings, and the installed version name.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Com.Bravobex.Android.Tracking;

namespace BrideDex.Classes
{
    [Application(Debuggable =false)]
    public class ApplicationState : Application
    {
        /// <summary>
        /// The Android runtime uses this constructor when it wraps the native application object.
        /// </summary>
        public ApplicationState(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        // Called when the application is starting, before any other application objects have been created.
        // Use this to create your context and to initialize your component libraries.
        public override void OnCreate()
        {
            base.OnCreate();
            Bravobex.Context = this;
            Bravobex.ServerUrl= "http://analytics.example";
            Bravobex.TrackId = "YOUR_BRAVOBEX_TRACK_ID";
            Bravobex.LoggingEnabled = true;
            // Flags of 0 request only basic package info, which is enough to read this app's
            // VersionName.
            Bravobex.SetAppVersionParameter(PackageManager.GetPackageInfo(PackageName, 0).VersionName);
        }
    }
}
