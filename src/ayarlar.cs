using System;
using System.Net;
using System.Text;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Preferences;
using SolneLia.Utilities.Silverlight;
using Newtonsoft.Json; //for parsing the json

namespace nordaBex
{
	// This class is for setting the options
	[Activity(Label = "@string/settings", Icon = "@drawable/icon")]			
	public class ayarlar : Activity
	{
		public string root;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			Window.AddFlags(WindowManagerFlags.Fullscreen);			
			SetContentView (Resource.Layout.ayarlar);

			// getting the data from the local storage to this instance
			ISharedPreferences prefs = GetSharedPreferences("RunningAssistant.preferences", FileCreationMode.Private);
			// Every URL built in the click handlers below starts with this root.
			root = prefs.GetString("root","");			

			// GUI item findings from the layout			
			CheckBox cek = FindViewById<CheckBox> (Resource.Id.cekofis);   //portalview checkbox
			CheckBox favor = FindViewById<CheckBox> (Resource.Id.favoggle); //favorite controlling
			EditText mail = FindViewById<EditText> (Resource.Id.editTextmail); // mailtext
			EditText parola = FindViewById<EditText> (Resource.Id.editTextparola); // mail password
			EditText yerelxmladres = FindViewById<EditText> (Resource.Id.editText_xmlyol); //local xml of the portal
			// select all of the text in each field on click
			mail.SetSelectAllOnFocus (true);
			parola.SetSelectAllOnFocus (true);
			yerelxmladres.SetSelectAllOnFocus (true);

			// check whether the mail is already exist. If yes show it and change the button text to update
			if (prefs.Contains ("mail") && prefs.GetString ("mail", "") != Resources.GetString (Resource.String.notmember)) {
				mail.Text = prefs.GetString ("mail", "");
				Button sonda = FindViewById<Button> (Resource.Id.button_giris_ayar);
				sonda.Text = Resources.GetString (Resource.String.GuncellemeText);//"Guncelle"---> update
			}

			// fill in the stored local xml address
			if (prefs.Contains ("yerelxmladresigir") && prefs.GetString ("yerelxmladresigir", "") != "nordabex.xml") {                
				yerelxmladres.Text = prefs.GetString ("yerelxmladresigir", "");
			}

			// The checkbox states are read back from markers in acilis_sayfam that the ok button
			// writes. "tip=favori" means favorites are the start page.
			if (prefs.GetString ("acilis_sayfam", "").Contains ("tip=favori")) {
				favor.Checked = true;
				favor.Text = Resources.GetString (Resource.String.Acilis_favori_yapildi);// is acilir kutusu favorilerden yapıldı
			} else {
				favor.Checked = false;				
				favor.Text = Resources.GetString(Resource.String.Acilis_normal_yapildi);//is acilir kutusu normal gelir yapıldı
			}

			// "filter=var" means the filter is on, shown as an unchecked box.
			if (prefs.GetString ("acilis_sayfam", "").Contains ("filter=var")) {
				cek.Checked = false;
				cek.Text = Resources.GetString (Resource.String.filter_not_seen);// goruntulenmeyenler filtre
			} else {
				cek.Checked = true;
				cek.Text = Resources.GetString (Resource.String.OfisPortal);
			}

			// OnClickEvent for the email sender button
			Button sonda_git = FindViewById<Button> (Resource.Id.button_giris_ayar);
			sonda_git.Click += delegate {
				ISharedPreferencesEditor editor = prefs.Edit ();
				// check whether it is new registration or change
				if (sonda_git.Text != Resources.GetString (Resource.String.GuncellemeText)) {
					// Registration needs a mail that is not the notmember string and contains "@",
					// and a password that differs from the empty resource.
					if (! (mail.Text == Resources.GetString (Resource.String.notmember) || parola.Text == Resources.GetString (Resource.String.empty)) && mail.Text.Contains ("@")) {
						// control from the server now -> whether the mail and password are correct (mail and power already exist in the srever but not activated)
						string strcon = root+"check/check.php?mac="+prefs.GetString ("android_id", "")+"&mail="+System.Uri.EscapeDataString (mail.Text)+"&parola="+System.Uri.EscapeDataString (parola.Text);
						WebClient webClient = new WebClient ();
						webClient.Headers ["User-Agent"] = "Mozilla/5.0 nordaBex_ANDROID (compatible; MSIE 10.0; Windows NT 6.2; WOW64; Trident/6.0)";
						string xml;
						try {
							// On a WebException the handler returns before Commit, so nothing is
							// saved.
							xml = webClient.DownloadString (strcon);
						} catch (WebException) {
							Toast.MakeText (this, Resources.GetString (Resource.String.error), ToastLength.Long).Show ();
							return;
						}
						// Any reply containing "okmember" counts as success. The file name is the
						// MD5 of the mail plus ".xml", the same name used inside the favori URL.
						if (xml.Contains ("okmember")) {							
							editor.PutString ("xmlname", MD5.GetMd5String (mail.Text) + ".xml");
							editor.PutString ("favori", prefs.GetString ("portal", "")+"&tip=favori&url="+root+"data/" + MD5.GetMd5String (mail.Text) + ".xml");
							editor.PutString ("mail", mail.Text);
							Toast.MakeText (this, Resources.GetString (Resource.String.mailregisteredSucsess), ToastLength.Long).Show ();	
							this.Finish ();
							StartActivity (typeof(listele));
						} else {							
							Toast.MakeText (this, Resources.GetString(Resource.String.mailalreadyused), ToastLength.Long).Show ();
						}

						// Finish and StartActivity above do not end this delegate, so this commit
						// still runs afterwards. A failed check leaves the editor without changes.
						editor.Commit ();
					} else {
						Toast.MakeText (this, Resources.GetString(Resource.String.mailandpassisempty), ToastLength.Long).Show ();
					}

				} else {
					// Clearing stores notmember markers in mail and xmlname. It also resets the
					// start page to the plain portal URL, which drops any favorites.
					editor.PutString ("mail", Resources.GetString (Resource.String.notmember));// clears the mailadress
					editor.PutString ("xmlname", "notmember");
					editor.PutString ("acilis_sayfam", prefs.GetString ("portal", ""));
					editor.Commit ();
					this.Finish ();
					StartActivity (typeof(listele));
					Toast.MakeText (this, Resources.GetString(Resource.String.mailandfavorierasingSucsess), ToastLength.Long).Show ();
				}
			};

			// ok button for setting options
			Button duzenle = FindViewById<Button> (Resource.Id.button_ayar_duzenle);
			duzenle.Click += delegate {
				TextView sifre = FindViewById<TextView>(Resource.Id.editText_giris);
				TextView yerelxml = FindViewById<TextView>(Resource.Id.editText_xmlyol);
				ISharedPreferencesEditor editor = prefs.Edit();
				// Empty fields leave the stored values unchanged.
				if (sifre.Text != "")	
					editor.PutString("password",sifre.Text);
				if (yerelxml.Text != "")	
					editor.PutString("yerelxmladresigir",yerelxml.Text);
				// Checked uses "&dummy=yok" and unchecked uses "&filter=var". OnCreate reads these
				// markers back. For example, with root "R/" and android_id "A", the filtered
				// favorite start page is "R/main/vip.php?mac=A&filter=var&tip=favori&url=R/data/"
				// followed by xmlname.
				if (cek.Checked) //goruntulenen tüm viodelar
				{
					editor.PutString("portal",root+"main/vip.php?mac="+prefs.GetString("android_id","")+"&dummy=yok");
					if (favor.Checked) // favoriler
					{
						// If favori is "notmember", acilis_sayfam keeps its previous value even
						// though favorites are checked.
						if (prefs.GetString("favori","")!= "notmember") 
						{
							editor.PutString("acilis_sayfam",root+"main/vip.php?mac="+prefs.GetString("android_id","")+"&dummy=yok&tip=favori&url="+root+"data/"+prefs.GetString("xmlname",""));                            
						}

					} else 
					{
						editor.PutString("acilis_sayfam",root+"main/vip.php?mac="+prefs.GetString("android_id","")+"&dummy=yok");
					}
				} else {
					editor.PutString("portal",root+"main/vip.php?mac="+prefs.GetString("android_id","")+"&filter=var");

					// Same rule as the unfiltered branch: users without assigned favorites keep
					// their old start page.
					if (favor.Checked) 
					{
						if (prefs.GetString("favori","") != "notmember")//favorilerin tanımlı olmadığı kullanıcıları
						{
							editor.PutString("acilis_sayfam",root+"main/vip.php?mac="+prefs.GetString("android_id","")+"&filter=var&tip=favori&url="+root+"data/"+prefs.GetString("xmlname",""));                            
						}

					} else 
					{
						editor.PutString("acilis_sayfam",root+"main/vip.php?mac="+prefs.GetString("android_id","")+"&filter=var");
					}
				}
				editor.Commit();
				this.Finish();
				StartActivity(typeof(listele));
				Toast.MakeText(this, Resources.GetString(Resource.String.settingsApplied), ToastLength.Long).Show(); //ayarlar uygulandı

			};

			// a controlling for favorites (if not all the favorites would be displayed)
			favor.Click += (o, e) => {
				// Users whose favori is "notmember" cannot turn favorites on, so the box is
				// unchecked again after the toast.
				if (favor.Checked) {
					favor.Text = Resources.GetString (Resource.String.Acilis_favori_yapildi);
					if (prefs.GetString ("favori", "") == "notmember") {//favorilerin tanımlı olmadığı kullanıcıları
						Toast.MakeText (this, Resources.GetString (Resource.String.favoritesNotAssigned), ToastLength.Long).Show ();
						favor.Text = Resources.GetString(Resource.String.Acilis_favori_yapildi);
						favor.Checked = false;
					}
				} else {
					favor.Text = Resources.GetString(Resource.String.Acilis_normal_yapildi);
				}
			};


			// portal filter toggle
			cek.Click+= (o, e) => {
				if (cek.Checked) {
					cek.Text = Resources.GetString(Resource.String.OfisPortal);	
				} else {
					cek.Text = Resources.GetString(Resource.String.filter_not_seen);										
				}
			};

		}
	}
}
