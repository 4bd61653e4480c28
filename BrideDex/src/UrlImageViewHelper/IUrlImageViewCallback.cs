/*
 * Callback for when an image from a URL has been set on an ImageView, reporting whether it came
 * from the cache.
 */
using Android.Graphics.Drawables;
using Android.Widget;
using System;
using RestSharp;
using Android.Graphics;
using Android.Util;

namespace UrlImageViewHelper
{
    public interface IUrlImageViewCallback
    {
        void OnLoaded(ImageView imageView, Drawable loadedDrawable, String url, bool loadedFromCache);
    }
}
