/*
 * Each public overload first shows the placeholder, then calls Load. Load records in pending the
 * URL that the view now wants. It serves an unexpired cache entry at once, or otherwise downloads,
 * decodes and caches the bitmap on a pool task. Show then sets the picture only if the view still
 * wants that URL. The cache, the HttpClient and pending are static, so they are shared by every
 * view.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;

namespace UrlImageViewHelper
{
	/// <summary>
	/// Sets an image view to the picture at a URL: the placeholder at once, then the picture, loaded off the
	/// UI thread and kept in a cache for the given time, set on the UI thread; then the callback's OnLoaded.
	/// </summary>
	public static class UrlImageViewExtensions
	{
		/// <summary>
		/// 3 × 24 × 60 × 60 × 1000 = 259,200,000 ms.
		/// </summary>
		public const long CACHE_DURATION_THREE_DAYS = 3L * 24 * 60 * 60 * 1000;

		class CacheEntry
		{
			public Bitmap Bitmap;
			public DateTime Expires;
		}

		static readonly HttpClient http = new HttpClient ();
		static readonly Dictionary<string, CacheEntry> cache = new Dictionary<string, CacheEntry> ();
		// The URL each view waits for, so a reused row only shows its latest picture.
		static readonly ConditionalWeakTable<ImageView, string> pending = new ConditionalWeakTable<ImageView, string> ();

		public static void SetUrlDrawable (this ImageView imageView, string url, int defaultResource)
		{
			// This overload passes no callback, so nothing is told when the picture arrives.
			SetUrlDrawable (imageView, url, defaultResource, CACHE_DURATION_THREE_DAYS, null);
		}

		public static void SetUrlDrawable (this ImageView imageView, string url, Drawable defaultDrawable, IUrlImageViewCallback callback)
		{
			imageView.SetImageDrawable (defaultDrawable);
			Load (imageView, url, CACHE_DURATION_THREE_DAYS, callback);
		}

		public static void SetUrlDrawable (this ImageView imageView, string url, int defaultResource, long cacheDurationMs, IUrlImageViewCallback callback)
		{
			imageView.SetImageResource (defaultResource);
			Load (imageView, url, cacheDurationMs, callback);
		}

		static void Load (ImageView imageView, string url, long cacheDurationMs, IUrlImageViewCallback callback)
		{
			// This is recorded before the empty check. A null or empty URL therefore still
			// replaces the view's old request, and a download still running for the old URL is
			// dropped in Show.
			pending.AddOrUpdate (imageView, url);
			if (string.IsNullOrEmpty (url))
				return;

			Bitmap cached = null;
			lock (cache) {
				CacheEntry entry;
				// An expired entry counts as a miss. It stays in the dictionary until a new
				// download overwrites it.
				if (cache.TryGetValue (url, out entry) && entry.Expires > DateTime.Now)
					cached = entry.Bitmap;
			}
			if (cached != null) {
				// A cache hit still goes through Show, with loadedFromCache true.
				Show (imageView, url, cached, true, callback);
				return;
			}

			Task.Run (async () => {
				try {
					var bytes = await http.GetByteArrayAsync (url);
					var bitmap = BitmapFactory.DecodeByteArray (bytes, 0, bytes.Length);
					// Bytes that do not decode to a bitmap leave the placeholder, add no cache
					// entry and produce no callback.
					if (bitmap == null)
						return;
					lock (cache)
						cache [url] = new CacheEntry { Bitmap = bitmap, Expires = DateTime.Now.AddMilliseconds (Math.Min (cacheDurationMs, (long)TimeSpan.FromDays (3650).TotalMilliseconds)) };
					Show (imageView, url, bitmap, false, callback);
				} catch (Exception ex) {
					// A failed download or decode is only logged. The view keeps its placeholder
					// and the callback is not called.
					Log.Error ("UrlImageViewHelper", "Could not load " + url + ": " + ex.Message);
				}
			});
		}

		static void Show (ImageView imageView, string url, Bitmap bitmap, bool loadedFromCache, IUrlImageViewCallback callback)
		{
			Action show = () => {
				string wanted;
				// Drops the bitmap if the view has since been given another URL. This matters for
				// a reused list row.
				if (!pending.TryGetValue (imageView, out wanted) || wanted != url)
					return;
				var drawable = new BitmapDrawable (imageView.Resources, bitmap);
				imageView.SetImageDrawable (drawable);
				if (callback != null)
					callback.OnLoaded (imageView, drawable, url, loadedFromCache);
			};

			// When the view's context is not an Activity, show runs on the calling thread, which
			// after a download is a pool thread.
			var activity = imageView.Context as Activity;
			if (activity != null)
				activity.RunOnUiThread (show);
			else
				show ();
		}
	}
}
