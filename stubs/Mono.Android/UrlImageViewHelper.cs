// Stand-in for the UrlImageViewHelper component: downloads the image with WebClient and sets it on the view.
// A null or empty url, or a failed download, leaves the view empty.
using System;
using System.Net;
using Android.Graphics.Drawables;
using Android.Widget;

namespace UrlImageViewHelper
{
    public static class UrlImageViewHelperExtensions
    {
        public static void SetUrlDrawable(this ImageView imageView, string url)
        {
            imageView.SetImageDrawable(null);
            if (string.IsNullOrEmpty(url))
                return;
            try
            {
                new WebClient().DownloadData(url);
                imageView.SetImageDrawable(new Drawable());
            }
            catch (Exception e) when (e is WebException || e is UriFormatException)
            {
            }
        }
    }
}
