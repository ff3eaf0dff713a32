/*
 * Launch screen that fetches a Base64 payload from a remote address, using the stored android_id
 * as a query value. It decodes the payload into a root address and saves it in shared preferences,
 * adding defaults on first run, then opens listele. Any failure keeps the splash open and shows
 * one of two error toasts, chosen by connectivity. The download is synchronous inside OnCreate.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Net;
using System;
using Android.Graphics.Drawables;
using System.Net;
using System.Text;
using Android.Accounts;
using System.Threading;
using Android.Provider;
using System.Xml.Serialization;
using Java.Lang;
using Android.Media;
using System.Timers;
using Android.Telephony;
using System.Net.Mime;
namespace nordaBex
{
		[Activity (Theme = "@style/Theme.Splash",MainLauncher = true,NoHistory = true, Label="nordaBex",Icon="@drawable/icon")]
		public class SplashActivity : Activity
		{
			/// <summary>
			/// Raw response body, expected to be Base64 text.
			/// </summary>
			string alinandata;
			protected override void OnCreate(Bundle bundle)
			{
			    base.OnCreate (bundle);

				// Connectivity is read before the request but used only in the catch block to pick
				// the message.
				ConnectivityManager cm = (ConnectivityManager)GetSystemService(ConnectivityService);
				NetworkInfo activeNetwork = cm.ActiveNetworkInfo;

				// Resets the static flag on Portallar at every launch.
				Portallar.ver_check = false;

				ISharedPreferences mSharedPreference=GetSharedPreferences("RunningAssistant.preferences", FileCreationMode.Private);

				ISharedPreferencesEditor editor=mSharedPreference.Edit();

				WebClient adres = new WebClient();
				adres.Headers ["User-Agent"] = "Mozilla/5.0 nordaBex_ANDROID (compatible; MSIE 10.0; Windows NT 6.2; WOW64; Trident/6.0)";
				try
				{
					var domaintext = Encoding.UTF8.GetString(Convert.FromBase64String("aHR0cDovL3cuc2V5aXJ0dXJrLmNvbS9kb21haW4vd3d3LnNleWlydHVyay5jb20vYW5kcm9pZC5waHA="));
					// With no stored android_id, the query ends in an empty mac value. A network
					// error here, or a non-Base64 body at the next step, falls through to the
					// catch block.
					alinandata = adres.DownloadString(new System.Uri(domaintext+"?mac="+ mSharedPreference.GetString("android_id","")));

					byte[] data = Convert.FromBase64String(alinandata);

					string domainname =  Encoding.UTF8.GetString(data);


					// Change some preferences
					//Ana Sayfa
					editor.PutString("root",domainname);

					if(!(mSharedPreference.Contains("acilis_sayfam"))) {
						editor.PutString("password", "nordabex");
						editor.PutString("acilis_sayfam", domainname + "main/vip.php?mac=" + mSharedPreference.GetString ("android_id", "")+"&filter=var");
						editor.PutString("portal",domainname + "main/vip.php?mac=" + mSharedPreference.GetString ("android_id", "")+"&filter=var");
						editor.PutString("favori","notmember");
						editor.PutString("mail",this.Resources.GetString(Resource.String.Mail));
						editor.PutString("xmlname", "notmember");
						editor.PutString("yerelxmladresigir","nordabex.xml");
					}


					editor.PutString ("ver_check_flag", ""); //Versiyon kontrolde bunu yolluyordun resetlesin diye

					// Commit saves synchronously, so listele can read the values; NoHistory drops
					// this screen from the back stack.
					editor.Commit ();
					System.Threading.Thread.Sleep (200);
					StartActivity (typeof(listele));
				} 
				catch 
				{
					// Connected means a server or data error (error), otherwise no network
					// (error1).
					if (activeNetwork != null && activeNetwork.IsConnected) 
					{
						Android.Widget.Toast.MakeText(this,Resources.GetString(Resource.String.error),ToastLength.Long).Show();
					}
					else 
					{
						Android.Widget.Toast.MakeText(this,Resources.GetString(Resource.String.error1),ToastLength.Long).Show();
					}
				}
			}
		}
}
