/*
 * Splash screen that makes sure the bundled monitor database exists on disk, initialises it, and
 * then moves on to the home screen. On every resume, a background task copies the "monitor.db"
 * asset to a ".part" file and moves it into place, but only if nothing exists at the database path
 * yet. The continuation then calls MonitorDB.InitAsync. Its success callback starts HomeActivity
 * on the UI thread and starts the update service with the same path. If the copy task fails, a
 * toast shows the inner exception's message instead.
 */
using Android.App;
using Android.OS;
using Android.Util;
using Android.Widget;
using SQLite.Net.Platform.XamarinAndroid;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using CaldaRel.Shared.Update;

namespace BrideDex.Activities
{
    [Activity(Label = "@string/app_name", Theme = "@style/Theme.Dashboard", MainLauncher = true, Icon = "@drawable/ic_launcher", NoHistory = true)]
    public class DashActivity : Activity
    {

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.DashActivity);
        }



        protected override void OnResume()
        {
            base.OnResume();
            initDB();
        }

        void initDB()
        {
            Task.Run(() =>
            {
                // Writing to a ".part" file and moving it afterwards keeps a half-finished copy
                // from ever sitting at the real path. Such a copy would make this existence check
                // pass on the next launch.
                if (!File.Exists(CaldaRel.Data.MonitorDB.DatabasePath))
                {
                    using (var dbAsset = Assets.Open("monitor.db"))
                    {
                        using (var dbFile = File.Create(CaldaRel.Data.MonitorDB.DatabasePath + ".part"))
                        {

                            dbAsset.CopyTo(dbFile);
                        }
                    }
                    File.Move(CaldaRel.Data.MonitorDB.DatabasePath + ".part", CaldaRel.Data.MonitorDB.DatabasePath);
                }
            }).ContinueWith((arg) =>
            {
                // Initialisation only runs when the copy step finished normally, which includes
                // the case where the file already existed.
                if (arg.Status == TaskStatus.RanToCompletion)
                    CaldaRel.Data.MonitorDB.InitAsync(new SQLitePlatformAndroid(), ()=> {
                        if (Build.VERSION.SdkInt > BuildVersionCodes.Honeycomb)
                            Thread.Sleep(500);
                    
                        
                        RunOnUiThread(()=>{
                            StartActivity(typeof(HomeActivity));
                        });
                        // The update service is started with the database path after HomeActivity
                        // has been posted to the UI thread.
                        UpdateService.Start(CaldaRel.Data.MonitorDB.DatabasePath);
                    }, ()=> {
                    });
                else
                    RunOnUiThread(() => Toast.MakeText(this, "Fehler: " + arg.Exception.InnerException.Message, ToastLength.Short).Show());
            });

        }
    }
}
