/*
 * Start screen listing six entries, each with a title and an icon, that open the app's feature
 * screens. OnCreate builds MenuItems from string resources, fills the inherited values list
 * through UpdateData, and calls Init. GetAdapter supplies a HomeAdapter over those values. Tapping
 * a row starts the activity stored at the same index in MenuItems, so the order of the rows and of
 * the array must match. Page views and activity start and stop are reported to the Bravobex
 * tracker.
 */
using System;
using System.Collections.ObjectModel;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using BrideDex.Activities;
using BrideDex.Classes.Helper;
using BrideDex.Data;
using CaldaRel.Shared.Navigation;
using Com.Bravobex.Android.Tracking;
using System.Linq;

namespace BrideDex.Activities
{
    [Activity(Label = "@string/app_name", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Theme = "@style/Theme.Talvolio_grey", Icon = "@drawable/ic_actionbar")]
    public class HomeActivity : SimpleListActivity
    {
        /// <summary>
        /// Row adapter for the home list. It puts each row's headline into Text1 and resolves the
        /// KEY_DRAWABLE name into an icon.
        /// </summary>
        public class HomeAdapter : CustomListAdapter
        {
            public HomeAdapter (Activity activity, ObservableCollection<JavaDictionary<string, string>> data) :base(activity, data)
            {
                
            }

    
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var view = convertView;
                // re-use an existing view, if one is available
                // otherwise create a new one
                if (view == null) {
                    // A new view is inflated only when there is no recycled row to reuse.
                    view = Inflater.Inflate(Resource.Layout.ListItemHome, null);
                }

                // Rows must be ItemValue instances, because the key checks below dereference the
                // cast result.
                var itemValue = GetItem (position) as ItemValue;
               
                // get references to the text views in our layout view
                var titleView = view.FindViewById<TextView>(Android.Resource.Id.Text1);
                if (itemValue.ContainsKey(ItemValue.KEY_HEADLINE) && titleView != null)
                    titleView.Text = itemValue[ItemValue.KEY_HEADLINE];

                var imageView = view.FindViewById<ImageView> (Android.Resource.Id.Icon);
                if (itemValue.ContainsKey (ItemValue.KEY_DRAWABLE) && imageView != null) {
                    Log.Info ("AppAdapter", "Drawable id: " + itemValue [ItemValue.KEY_DRAWABLE]);

                    // The drawable is found by resource name within this package. For example,
                    // "ic_news" resolves to the identifier of the ic_news drawable.
                    var drawable = Activity.Resources.GetDrawable (Activity.Resources.GetIdentifier (itemValue [ItemValue.KEY_DRAWABLE], "drawable", Activity.PackageName));
                    if( drawable != null )
                        imageView.SetImageDrawable (drawable);
                }

                return view;
            }
        }


        /// <summary>
        /// Navigation targets, index-aligned with the rows that UpdateData builds.
        /// </summary>
        CaldaRel.Shared.Navigation.StartViewItem[] MenuItems;

        /// <summary>
        /// Static, so once OnResume sets it the flag stays true for every later HomeActivity in the
        /// same process.
        /// </summary>
        static bool _CrashHandlerRegistered = false;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            
            Bravobex.TrackPage("app.de.caldarel.startscreen", contentGroup: BravobexHelper.CreateContentGroups("startscreen", "not-categorized",
                "not-categorized", "not-categorized"));

            OverridePendingTransition(Resource.Animation.animTranslateSlideLeftEnter,Resource.Animation.animTranslateSlideLeftLeave);

            // Set our view from the "main" layout resource
            SetContentView(Resource.Layout.HomeActivity);

            // Has to be built before UpdateData runs, since UpdateData reads titles and image
            // names from this array.
            MenuItems = new CaldaRel.Shared.Navigation.StartViewItem[]{
                new CaldaRel.Shared.Navigation.StartViewItem { Title = this.Resources.GetString (Resource.String.nav_news), ViewController = typeof(NewsActivity), ImageName = "ic_news" },
                new CaldaRel.Shared.Navigation.StartViewItem { Title = this.Resources.GetString (Resource.String.nav_twitter), ViewController = typeof(TwitterActivity), ImageName = "ic_twitter" },
                new CaldaRel.Shared.Navigation.StartViewItem { Title = this.Resources.GetString (Resource.String.nav_media), ViewController = typeof(MultimediaActivity), ImageName = "ic_media" },
                new CaldaRel.Shared.Navigation.StartViewItem { Title = this.Resources.GetString (Resource.String.nav_cal), ViewController = typeof(CalendarPagerActivity), ImageName = "ic_cal" },
                new CaldaRel.Shared.Navigation.StartViewItem { Title = this.Resources.GetString (Resource.String.nav_apps), ViewController = typeof(AppsActivity), ImageName = "ic_apps" },
                new CaldaRel.Shared.Navigation.StartViewItem { Title = this.Resources.GetString (Resource.String.nav_info), ViewController = typeof(InfoActivity), ImageName = "ic_info" }
            };

            SetActionBarTitle(Resource.String.app_name);

            UpdateData();

            Init();
        }

        protected override void OnStart()
        {
            base.OnStart();
            Bravobex.ActivityStart(this);
        }

        protected override void OnStop()
        {
            base.OnStop();
            Bravobex.ActivityStop(this);
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (!_CrashHandlerRegistered) {
                    _CrashHandlerRegistered = true;
            }
        }

        protected override BaseAdapter GetAdapter()
        {
            return new HomeAdapter (this, values);
        }

        /// <summary>
        /// The list position indexes MenuItems directly. For example, position 3 starts
        /// CalendarPagerActivity.
        /// </summary>
        protected override void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            Log.Info ("HomeActivity", "ItemClick: " + e.Position + " --> " + MenuItems[e.Position] );
            CaldaRel.Shared.Navigation.StartViewItem item = MenuItems[ e.Position ];

            StartActivity( item.ViewController );
        }


        /// <summary>
        /// Updates the data.
        /// </summary>
        public override void UpdateData ()
        {
            // Clearing first keeps repeated calls from duplicating rows. This method does not
            // itself notify an adapter.
            values.Clear ();

            for (int i = 0; i < MenuItems.Count (); i++) {
                
                var itemValue = new ItemValue ();
                itemValue.Add (ItemValue.KEY_HEADLINE, MenuItems [i].Title);
                itemValue.Add (ItemValue.KEY_DRAWABLE, MenuItems [i].ImageName);

                values.Add (itemValue);
            }
        }
    }
}
