/*
 * Search screen that appends the typed text to the Playlist extra it was started with. It opens
 * listele with that combined string and closes itself.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Net;
using Android.Content.Res;
using Android.Views.Animations;
using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using Java.Sql;

namespace nordaBex
{
	[Activity (Label="@string/search_label")]
	public class arama : Activity
	{
		protected override void OnCreate(Bundle bundle){
			base.OnCreate (bundle);
			Window.AddFlags (WindowManagerFlags.Fullscreen);
			SetContentView(Resource.Layout.ara);

			Button aramabutton = FindViewById<Button>(Resource.Id.aramabutton);
			EditText aramatextgir =FindViewById<EditText>(Resource.Id.aramatext);

			aramabutton.Click+=(object sender, EventArgs e)=>
				{
					var intent = new Intent(this, typeof(listele));
					// Plain concatenation with no encoding: Playlist "list?q=" plus "abc" gives
					// "list?q=abc"; a missing extra is null and yields just the text.
					intent.PutExtra ("Playlist",Intent.GetStringExtra("Playlist")+aramatextgir.Text);
					StartActivity (intent);
					// Finishing means Back from the results skips this screen.
					Finish ();
				};

		}
	}
}
