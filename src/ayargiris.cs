/*
 * Gates the settings screen behind a password kept in shared preferences. The stored device id is
 * shown, and a button click compares the typed text with the saved password, opening ayarlar on a
 * match or showing a toast otherwise.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;


namespace nordaBex
{
	// Settings can only be achieved by entering the password.
	[Activity(Label = "@string/setting_entrance", Icon = "@drawable/icon")]			
	public class ayargiris : Activity
	{
		public StreamReader sr;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			Window.AddFlags(WindowManagerFlags.Fullscreen);
			SetContentView (Resource.Layout.ayargiris);
			TextView aciklama = FindViewById<TextView> (Resource.Id.textViewgiris);
			ISharedPreferences prefs = GetSharedPreferences("RunningAssistant.preferences", FileCreationMode.Private);	
			aciklama.Text = Resources.GetString (Resource.String.your_password_text)+ prefs.GetString ("android_id", "");

			Button girisButton = FindViewById<Button> (Resource.Id.buttongiris);
			girisButton.Click += delegate {
				EditText sifrem = FindViewById<EditText> (Resource.Id.editText_giris);
				// When no "password" key has been stored, the "" default lets an empty entry
				// through.
				if (sifrem.Text == prefs.GetString ("password", "")) {	
					StartActivity (typeof(ayarlar));
					// Finishing removes this screen from the back stack, so leaving settings skips
					// the password prompt.
					this.Finish ();
				} else {
					Toast.MakeText (this, Resources.GetString (Resource.String.wrong_password), ToastLength.Short).Show ();	
				}
			};


		}
	}  


}
