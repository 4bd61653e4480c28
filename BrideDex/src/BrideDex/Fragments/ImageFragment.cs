/*
 * Shows one image loaded from the URL in its arguments, with a placeholder and a progress
 * indicator until the loader reports back through OnLoaded.
 */
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using UrlImageViewHelper;

namespace BrideDex.Fragments
{
	/// <summary>
	/// One photo of the image pager, loaded from its URL (ARG_URL); ARG_TITLE names it.
	/// </summary>
	public class ImageFragment : BaseFragment, IUrlImageViewCallback
	{
		public static string ARG_TITLE = "TITLE";
		public static string ARG_URL = "URL";

		private string url;
		private ImageView imageView;

		protected override void ParseBundle (Bundle bundle)
		{
			base.ParseBundle (bundle);
			// url stays null when the bundle lacks ARG_URL.
			if (bundle != null && bundle.ContainsKey (ARG_URL))
				url = bundle.GetString (ARG_URL);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate (Resource.Layout.fragment_image, container, false);
		}

		public override void OnViewCreated (View view, Bundle savedInstanceState)
		{
			base.OnViewCreated (view, savedInstanceState);

			imageView = view.FindViewById<ImageView> (Resource.Id.image);
			// Progress is shown before the load starts and hidden in OnLoaded, the callback passed
			// here.
			SetProgressVisibility (true);
			imageView.SetUrlDrawable (url, Resources.GetDrawable (Resource.Drawable.holder_image), this);
		}

		/// <summary>
		/// Null until OnViewCreated has run.
		/// </summary>
		public ImageView GetImageView ()
		{
			return imageView;
		}

		public void OnLoaded (ImageView imageView, Drawable loadedDrawable, string url, bool loadedFromCache)
		{
			SetProgressVisibility (false);
		}
	}
}
