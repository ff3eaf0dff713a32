using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Webkit;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json; //for using the json 
using UrlImageViewHelper;


namespace nordaBex
{
	// This activity shows the details of a video and starts an external video player with an intent.
	// The video details come as json of Portallar items in the intent.
	[Activity(Label = "nordaBex", Icon = "@drawable/icon")]			
	public class detay : Activity
	{
		private List<Portallar> parsed_data; //for getting the parsed data from the shared instance
		public string kalite_sec; //for choosing the quality from the gui
		public string baslik; // video title
		public string logo; // video image
		public string stream; // video stream link for playing
		public string aciklama; // video description
		public string root; // for picking the root directory of the portal url

		protected override void OnCreate (Bundle bundle)
		{

			base.OnCreate (bundle);
			SetContentView (Resource.Layout.Details);
			Window.AddFlags(WindowManagerFlags.Fullscreen);

			ISharedPreferences prefs = GetSharedPreferences("RunningAssistant.preferences", FileCreationMode.Private);
			root = prefs.GetString("root", "");

			// A missing extra becomes an empty string and skips deserialization.
			string data = Intent.GetStringExtra("parsed_data") ?? string.Empty;
			if (!string.IsNullOrEmpty(data))
			{
				parsed_data = JsonConvert.DeserializeObject<List<Portallar>>(data);
			}

			// With no items, a single placeholder item is added. The spinner then has one entry,
			// and playing falls back to root + "novideo.mp4".
			if (parsed_data == null || parsed_data.Count == 0) {
				if (parsed_data == null)
					parsed_data = new List<Portallar>();
				baslik = "Oynatılacak Viedo Yok";
				aciklama ="Sistemin oynatabileceği formatta video yok!";
				logo = root+"resimler/novideo.png";
				stream = root+"novideo.mp4";
				parsed_data.Add (new Portallar { Baslik = baslik, Stream = stream });
			} else {
				// The first item supplies the shown title, description, image and default stream.
				baslik = parsed_data[0].Baslik;
				aciklama = parsed_data[0].Aciklama;
				logo = parsed_data[0].Logo;
				stream = parsed_data[0].Stream;

				//for defining the video details
			}
			ImageView image = FindViewById<ImageView> (Resource.Id.Postera);
			TextView description = FindViewById<TextView> (Resource.Id.AciklamaText);
			description.Click += aciklamacik_Click;
			description.Text = aciklama;

			//simple drawable extension
			image.SetUrlDrawable(logo);

			List<string> oynatilacaklar = new List<string>();

			// define the quality types
			foreach (Portallar x in parsed_data) {
				oynatilacaklar.Add(x.Baslik);
			}
			Spinner spinner = FindViewById<Spinner> (Resource.Id.KalitePicker);
			spinner.ItemSelected += spinner_ItemSelected;
			ArrayAdapter<string> dataAdapter = new ArrayAdapter<string> (this, Android.Resource.Layout.SimpleSpinnerItem, oynatilacaklar);
			dataAdapter.SetDropDownViewResource (Android.Resource.Layout.SimpleSpinnerDropDownItem);
			spinner.Adapter = dataAdapter;

			// clicked button
			ImageView sec = FindViewById<ImageView>(Resource.Id.btnGoToGoruntuleyBitti);
			sec.Click+= delegate {
				oynat_func(kalite_sec);
				Toast.MakeText(this, kalite_sec , ToastLength.Short).Show();
			};

		}

		// keeps the selected quality and moves the focus to the play button
		void spinner_ItemSelected (object sender, AdapterView.ItemSelectedEventArgs e)
		{
			Spinner spinner = (Spinner)sender;

			// Android also raises ItemSelected for the initial selection, so kalite_sec is
			// normally set before the play button is pressed.
			kalite_sec = spinner.GetItemAtPosition(e.Position).ToString();
			ImageView izle = FindViewById<ImageView>(Resource.Id.btnGoToGoruntuleyBitti); 
			izle.Focusable = true;
			izle.FocusableInTouchMode = true;
			izle.RequestFocus ();

		}

		// Starts the VIEW intent of the android with the options of video decoding and stream
		// at the end of the function both of the stream and quality is reset.
		void oynat_func(string Kalite)
		{  
			foreach(var item in parsed_data)
			{
				// There is no break, so with duplicate titles the last match wins. With no match,
				// the current stream value is used.
				if (item.Baslik == Kalite)
				{					
					stream = item.Stream;					
				}
			} 
			var i = new Intent(Intent.ActionView); // view intent
			// The MIME type is always video/mp4, whatever the link points to.
			i.SetDataAndType(Android.Net.Uri.Parse(stream), "video/mp4"); // sets the data variables (for different kind of data - > look api of android intent and setdata and type)
			StartActivity(i);  // start the activity
			// Because stream is cleared after each play, a later play depends on the title match
			// to set it again.
			stream = ""; // reset stream
			Kalite = ""; // reset quality
		}

		// if you press / click the description the description_click event would be triggered - > here its just an event
		void aciklamacik_Click (object sender, EventArgs e)
		{
			Toast.MakeText(this, aciklama, ToastLength.Long).Show();
		}

	}
}
