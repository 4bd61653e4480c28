/*
 * Base for support-library fragments that carry an id string and a position integer in their
 * bundles. OnCreate parses the saved state and then Arguments, and OnViewStateRestored parses the
 * saved state again, so subclasses that override ParseBundle receive each bundle in turn. On
 * detach the fragment reports itself to the hosting activity through IFragmentController.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Support.V4.App;
using Android.Content;
using Android.Util;
using Android.Graphics;
using Android.App;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Graphics.Drawables;
using BrideDex.Classes;
using BrideDex.Interfaces;
using BrideDex.Classes.Helper;
using BrideDex.Views;

namespace BrideDex.Fragments
{
	public class BaseFragment : Android.Support.V4.App.Fragment,IListFragment
	{
		/// <summary>
		/// Static, so code in this class always logs and reports "BaseFragment", even for subclass
		/// instances.
		/// </summary>
		public static string Tag{
			get{ return "BaseFragment"; }
		}
		public  const string ARG_ID ="id";
		public  const string ARG_POS ="pos";
		protected string _fragmentId ="";
		public string GetFragmentId(){
			return _fragmentId;
		}
		protected int _position;

		public int GetPosition(){
			return _position; 
		}
		/// <summary>
		/// JNI constructor that lets the runtime wrap an existing Java instance.
		/// </summary>
		public BaseFragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
			
		}
		public BaseFragment() : base() {
		}
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
			return base.OnCreateView (inflater, container, savedInstanceState);
		}
		public override void OnViewCreated(View view, Bundle savedInstanceState) {
			base.OnViewCreated (view, savedInstanceState);
		}
		public override void OnAttach(Activity activity) {
			base.OnAttach (activity);
			EnableReceiver (true);
        }
		public override void OnDetach ()
		{
			// After the base call the fragment reports its detach to the host activity. The host
			// must implement IFragmentController, otherwise the cast yields null and the call
			// throws.
			base.OnDetach ();
            (Activity as IFragmentController).OnFragmentDetached(Tag, this);
			EnableReceiver (false);
		}
		public virtual void OnActivityUpdate(){
			Android.Util.Log.Info(Tag, "OnActivityUpdate tag: "+Tag);
		}
		protected void EnableReceiver(bool value){
		}
		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			ParseBundle (savedInstanceState);
			// Arguments are parsed last, and a missing key still overwrites. GetString yields null
			// and GetInt yields 0, so Arguments without ARG_POS reset a restored position of 3 to
			// 0.
			ParseBundle (Arguments);
        }
        public virtual void Refresh()
        {

        }
		public override  void OnViewStateRestored (Bundle savedInstanceState)
		{
			base.OnViewStateRestored (savedInstanceState);
			ParseBundle (savedInstanceState);
		}
		public void SetProgressVisibility(bool value)
		{
			// Does nothing before the view exists or after it is destroyed.
			if (View != null) {
				View progress =View.FindViewById<View>(Resource.Id.lv_activity_progress);
				if (progress != null) {
					if(value)
						progress.Visibility=ViewStates.Visible;
					else
						progress.Visibility=ViewStates.Gone;
				}
			}
		}
		protected virtual void ParseBundle(Bundle bundle)
		{
			if (bundle != null) {
				// Each key is read in its own try, so a failure on one key does not skip the
				// other.
				try{
					_fragmentId=bundle.GetString(ARG_ID);
				}catch(Exception ex){
					Log.Info ("parseBundle", "no BaseFragment.ARG_ID "+ex);
				}
				try{
                    _position = bundle.GetInt(ARG_POS);
				}catch(Exception ex){
					Log.Info ("parseBundle", "no BaseFragment.ARG_POS "+ex);
				}
			}
		}
	}
}
