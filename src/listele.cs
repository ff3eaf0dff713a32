/*
 * Builds a list screen from a portal address. It reads the address from the "Playlist" intent
 * extra or the saved start page, then fetches the text from the network or from nordabex.xml in
 * external storage. That text becomes Portallar rows, either by stripping tags and parsing JSON or
 * by deserializing an Items XML document. Clicking a row either resolves its Stream through
 * parser.coz and opens a player or detay, or opens its Playlist in arama or a new listele. The
 * option and context menus switch between the portal and favourites lists and add or remove
 * favourites through server calls under root, using tableItems, url and root filled in OnCreate.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using System.Timers;
using SolneLia.Utilities.Silverlight;
using Android.Provider;

using Newtonsoft.Json;
using System.Xml.Serialization;

namespace nordaBex
{
    [Activity(Label = "nordaBex", Icon = "@drawable/icon")]
    public class listele : Activity
    {
        /// <summary>
        /// Base address read from preferences; paths such as "android/version" and
        /// "main/favekle.php" are appended to it with no separator added.
        /// </summary>
        public string root;
        public static string ver_check_flag;
        
        /// <summary>
        /// Text fetched from root + "android/version" and compared with the installed VersionName.
        /// </summary>
        private string version_data;
        private Items XmltableItems; //portal XML
        /// <summary>
        /// Raw response or file text; it stays null if the read fails, which leads to the ttr69
        /// toast.
        /// </summary>
        public string alinandata;
        /// <summary>
        /// Rows shown in the list; its indexes match adapter positions, which the click and context
        /// handlers rely on.
        /// </summary>
        private List<Portallar> tableItems;
        public ListView listView;
        /// <summary>
        /// Address of this list; containing "tip=favori" marks the favourites list, which changes
        /// both menus and the context action.
        /// </summary>
        public string url;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            SetContentView(Resource.Layout.Listele);
            //android id
            ISharedPreferences mySharedPreferences = this.GetSharedPreferences("RunningAssistant.preferences", FileCreationMode.Private);
            // The extra wins whenever it is present; the ?? fallback applies only when it is null,
            // so an empty extra stays empty and ends at the ttr70 toast.
            url = Intent.GetStringExtra("Playlist") ?? mySharedPreferences.GetString("acilis_sayfam", "");
            root = mySharedPreferences.GetString("root", "");
            string model = Android.OS.Build.Device;
            var android_id = Android.OS.Build.Serial;
            // These serial values are treated as placeholders, and Secure.AndroidId is used
            // instead.
            if (android_id == "unknown" || android_id == "12345678900" || android_id == "0123456789ABCDEF" || android_id == "null" || android_id == null)
            {
                android_id = Android.Provider.Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
            }

            //Store device id
            if (!mySharedPreferences.Contains("android_id"))
            {
                // Saved only on the first run; later runs keep that first value, and the stored
                // value, not the local variable, is what gets sent as mac.
                ISharedPreferencesEditor ed = mySharedPreferences.Edit();
                ed.PutString("android_id", android_id); //String to save
                ed.Commit();
            }

            //XML downloader
            WebClient webClient = new WebClient();
            webClient.Headers["User-Agent"] = "Mozilla/5.0 nordaBex_ANDROID (compatible; MSIE 10.0; Windows NT 6.2; WOW64; Trident/6.0)";
            // The branch depends in practice on url being non-empty; an empty url shows ttr70.
            if (webClient != null && url != "")
            {
                string path = Android.OS.Environment.ExternalStorageDirectory.Path;
                string filename = System.IO.Path.Combine(path, "nordabex.xml");
                // Every read or download failure is swallowed here, leaving alinandata null so the
                // ttr69 toast below is shown.
                try
                {
                    // The bare name "nordabex.xml" means the file in external storage, not a URL.
                    if (url == "nordabex.xml")
                        alinandata = System.IO.File.ReadAllText(filename);
                    else if (url.Contains(".xml") == false)
                    {
                        string getc = "?";
                        if (url.Contains("?"))
                            getc = "&";
                        alinandata = webClient.DownloadString(url + getc + "mac=" + mySharedPreferences.GetString("android_id", ""));
                    }
                    else
                        alinandata = webClient.DownloadString(url);
                }
                catch (Exception e)
                {
                }
                if (alinandata != null)
                {
                    // The text must mention playlist or stream in any letter case; otherwise
                    // control falls through to the ttr69 toast.
                    if ((alinandata.ToLower().Contains("playlist") || alinandata.ToLower().Contains("stream")) == true)
                    {
                        // Text with no "<?xml" marker is treated as JSON wrapped in markup: tags
                        // are stripped, fixed headings are swapped for localized strings, and the
                        // result is parsed as a list of Portallar.
                        if (alinandata.Contains("<?xml") == false)
                        {
                            // The lazy pattern removes each tag on its own and keeps the text
                            // between tags.
                            alinandata = Regex.Replace(alinandata, "<.*?>", String.Empty);
                            // The pattern is a regex, so its "." matches any character, not only a
                            // dot.
                            alinandata = Regex.Replace(alinandata, "kanalsitesi.example Buluşma Noktamız", this.Resources.GetString(Resource.String.ttr42));
                            alinandata = alinandata.Replace("7/24 Eğlencenizin Tek Adresi...", this.Resources.GetString(Resource.String.ttr42));
                            alinandata = Regex.Replace(alinandata, "Portallar", this.Resources.GetString(Resource.String.ttr52));
                            alinandata = Regex.Replace(alinandata, "Film Kutusu", this.Resources.GetString(Resource.String.ttr612));
                            alinandata = Regex.Replace(alinandata, "Dizi Kutusu", this.Resources.GetString(Resource.String.ttr613));
                            alinandata = Regex.Replace(alinandata, "Arama Modulleri", this.Resources.GetString(Resource.String.ttr641));
                            alinandata = Regex.Replace(alinandata, "Radyolar", this.Resources.GetString(Resource.String.ttr68));
                                
                            try
                            {
                                // On a parse failure the method shows ttr69 and returns before the
                                // list view is wired up.
                                tableItems = JsonConvert.DeserializeObject<List<Portallar>>(alinandata);
                            }
                            catch (JsonException)
                            {
                                Toast.MakeText(this, this.Resources.GetString(Resource.String.ttr69), ToastLength.Long).Show();
                                return;
                            }
                            // Checked after the replacements above, so the local entry is appended
                            // only if "portallar" still appears in some letter case.
                            if (alinandata.ToLower().Contains("portallar") == true)
                            {
                                if (mySharedPreferences.GetString("yerelxmladresigir", "") != "")
                                {
                                    // The local entry is added only for an existing nordabex.xml
                                    // or an http(s) address. Its empty Stream makes a click open
                                    // it as a playlist.
                                    if ((mySharedPreferences.GetString("yerelxmladresigir", "") == "nordabex.xml" && System.IO.File.Exists(filename)) || (mySharedPreferences.GetString("yerelxmladresigir", "").StartsWith("http://") || mySharedPreferences.GetString("yerelxmladresigir", "").StartsWith("https://")))
                                    {
                                        Portallar xs = new Portallar();
                                        xs.Aciklama = Resources.GetString(Resource.String.ttr46);
                                        xs.Baslik = Resources.GetString(Resource.String.ttr47);
                                        xs.Playlist = mySharedPreferences.GetString("yerelxmladresigir", "");
                                        // The icon path is built from root.
                                        xs.Resim = root + "resimler/android_yerel.png";
                                        xs.Stream = "";
                                        tableItems.Add(xs);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // XML branch: the document is read as Items, and each channel is
                            // mapped to a row; Logo and Resim both take logo_30x30, and
                            // description tags are stripped, with null becoming empty.
                            XmlSerializer serializer = new XmlSerializer(typeof(Items));
                            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(alinandata);
                            MemoryStream stream = new MemoryStream(bytes);
                            XmltableItems = (Items)serializer.Deserialize(stream);
                            tableItems = XmltableItems.channel.ConvertAll(x => new Portallar { Baslik = x.title, Logo= x.logo_30x30, Playlist = x.playlist_url, Stream = x.stream_url, Aciklama = Regex.Replace(x.description ?? "", "<.*?>", String.Empty),Resim = x.logo_30x30,Koruma = x.Koruma, search_on = x.search_on });
                            // When the saved start page contains "filter=var", protected rows are
                            // dropped. Only an empty Koruma or exactly "False" survives, so "True"
                            // and also lowercase "false" are removed.
                            if (mySharedPreferences.GetString("acilis_sayfam", "").Contains("filter=var") == true)
                            {
                                List<Portallar> filteredItems = new List<Portallar> { };
                                foreach (var item in tableItems)
                                {
                                    if (string.IsNullOrEmpty(item.Koruma) || item.Koruma == "False")
                                        filteredItems.Add(item);
                                }
                                tableItems = filteredItems;
                            }
                            // Fills empty descriptions with ttr42. A row with a Playlist has its
                            // Stream cleared, and any other row gets an empty Playlist, so the
                            // click handler runs only one branch for XML rows.
                            foreach (var item in tableItems)
                            {
                                if (string.IsNullOrEmpty(item.Aciklama))
                                    item.Aciklama = Resources.GetString(Resource.String.ttr42);
                                if (item.Playlist != null)
                                    item.Stream = "";
                                else
                                    item.Playlist = "";
                            }
                        }
                        listView = FindViewById<ListView>(Resource.Id.ListView);
                        // Enables the long-press menu built in OnCreateContextMenu.
                        RegisterForContextMenu(listView);
                        listView.Adapter = new HomeScreenAdapter(this, tableItems);
                        listView.ItemClick += OnListItemClick;
                        // ver_check is static, so the check runs once per process across all
                        // listele screens; it is set on success and on failure alike, so it is
                        // never retried.
                        if (!Portallar.ver_check)
                        {
                            var acontext = this.ApplicationContext;
                            String localcode = acontext.PackageManager.GetPackageInfo(acontext.PackageName, 0).VersionName;
                            {
                                try
                                {
                                    WebClient client = new WebClient();
                                    client.Headers["User-Agent"] = "Mozilla/5.0 nordaBex_ANDROID (compatible; MSIE 10.0; Windows NT 6.2; WOW64; Trident/6.0)";
                                    version_data = client.DownloadString(root + "android/version");
                                    // Only replies shorter than 20 characters are compared; "1.2"
                                    // against an installed "1.3" shows ttr813, while a longer
                                    // reply such as an error page is ignored.
                                    if (version_data.Length < 20 && version_data != localcode)
                                        Toast.MakeText(this, this.Resources.GetString(Resource.String.ttr813), ToastLength.Long).Show();
                                    Portallar.ver_check = true; //bir kere versiyon kontrolü yap
                                }
                                catch
                                {
                                    Portallar.ver_check = true; //bir kere versiyon kontrolü yap
                                }
                            }
                        }
                        // Skips the ttr69 toast that follows.
                        return;
                    }
                }
                // Reached when the data is null or mentions neither playlist nor stream.
                Toast.MakeText(this, this.Resources.GetString(Resource.String.ttr69), ToastLength.Long).Show();
                return;
            }
            else
            {
                Toast.MakeText(this, this.Resources.GetString(Resource.String.ttr70), ToastLength.Long).Show();
                return;
            }
        }

        /// <summary>
        /// Stream is handled first, then Playlist. For a row where both are non-empty, as JSON rows
        /// can be, both branches run and two activities are started.
        /// </summary>
        protected void OnListItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            Portallar item = tableItems[e.Position];
            if((item.Stream != "" || item.Playlist != "")){
                if (item.Stream != "")
                {
                    parser pars = new parser();
                    List<Portallar> parsedItem;
                    try
                    {
                        // A WebException yields an empty list, so nothing is opened after the
                        // error toast.
                        parsedItem = pars.coz(item);
                    }
                    catch (WebException)
                    {
                        Toast.MakeText(this, this.Resources.GetString(Resource.String.error), ToastLength.Long).Show();
                        parsedItem = new List<Portallar>();
                    }
                    // The result is serialized for the detay extra, then read back to inspect its
                    // first entry.
                    string parsed_data = JsonConvert.SerializeObject(parsedItem);
                    Android.Content.Intent nextActivity = new Android.Content.Intent(this, typeof(detay));
                    nextActivity.PutExtra("parsed_data", parsed_data);
                    var deserializedProduct = JsonConvert.DeserializeObject<List<Portallar>>(parsed_data);
                    if (deserializedProduct != null && deserializedProduct.Count != 0)
                    {
                        if (deserializedProduct[0].Stream.Contains("m3u8") || deserializedProduct[0].Stream.Contains("rtmp:") || deserializedProduct[0].Stream.Contains("rtsp:") || deserializedProduct[0].Stream.Contains("mms:") || deserializedProduct[0].Stream.Contains(".ts"))//iptv veya 7/24
                        {
                            var intent = new Intent(Intent.ActionView);
                            intent.SetDataAndType(Android.Net.Uri.Parse(deserializedProduct[0].Stream), "video/mp4");
                            this.StartActivity(intent);
                        }
                        else
                            this.StartActivity(nextActivity);
                    }
                }
                if (item.Playlist != "")
                {
                    // Any non-null search_on, even an empty one, opens arama; otherwise a new
                    // listele loads that playlist as its url.
                    if (item.search_on != null)
                    {
                        Android.Content.Intent nextActivity = new Android.Content.Intent(this, typeof(arama));
                        nextActivity.PutExtra("Playlist", item.Playlist);
                        this.StartActivity(nextActivity);
                    }
                    else
                    {
                        Android.Content.Intent nextActivity = new Android.Content.Intent(this, typeof(listele));
                        nextActivity.PutExtra("Playlist", item.Playlist);
                        this.StartActivity(nextActivity);
                    }
                }
            }
            else
                Toast.MakeText(this, this.Resources.GetString(Resource.String.ttr71), ToastLength.Short).Show();
        }

        /// <summary>
        /// Adds settings plus one switch item: ttr52 leads back to the portal from favourites, and
        /// ttr53 opens favourites. The items get no ids, so the handler tells them apart by title.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            menu.Add(new Java.Lang.String(this.Resources.GetString(Resource.String.ttr55)));
            if (url.Contains("tip=favori"))
                menu.Add(new Java.Lang.String(this.Resources.GetString(Resource.String.ttr52)));
            else
                menu.Add(new Java.Lang.String(this.Resources.GetString(Resource.String.ttr53)));
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The titles are compared with the same resource strings used in OnCreateOptionsMenu.
            if (item.TitleFormatted.ToString() == this.Resources.GetString(Resource.String.ttr55))
            {
                StartActivity(typeof(ayargiris));
                // Finish closes this list, so going back from settings does not return here.
                Finish();
                return true;
            }
            ISharedPreferences mySharedPreferences = this.GetSharedPreferences("RunningAssistant.preferences", FileCreationMode.Private);
            if (item.TitleFormatted.ToString() == this.Resources.GetString(Resource.String.ttr52))
            {
                Android.Content.Intent nextActivity = new Android.Content.Intent(this, typeof(listele));
                // Opens the portal address saved under "portal".
                nextActivity.PutExtra("Playlist", mySharedPreferences.GetString("portal", ""));
                this.StartActivity(nextActivity);
                return true;
            }
            if (item.TitleFormatted.ToString() == this.Resources.GetString(Resource.String.ttr53))
            {
                // "notmember" marks a user with no favourites list; such a user gets ttr57
                // instead.
                if (mySharedPreferences.GetString("favori", "") != "notmember")
                {

                    Android.Content.Intent nextActivity = new Android.Content.Intent(this, typeof(listele));
                    nextActivity.PutExtra("Playlist", mySharedPreferences.GetString("favori", ""));
                    this.StartActivity(nextActivity);
                }
                else
                    Toast.MakeText(this, this.Resources.GetString(Resource.String.ttr57), ToastLength.Long).Show();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// The favourites list offers removal with id 0; other lists offer a plain add and a
        /// protected add, both with id 1, so OnContextItemSelected separates the two adds by title.
        /// </summary>
        public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
            if (v.Id == Resource.Id.ListView)
            {
                var info = (AdapterView.AdapterContextMenuInfo)menuInfo;
                menu.SetHeaderTitle(this.Resources.GetString(Resource.String.ttr54));
                if (url.Contains("tip=favori"))
                    menu.Add(0, 0, 1, this.Resources.GetString(Resource.String.ttr53_2));//Favoriden sil
                else
                {
                    menu.Add(0, 1, 0, this.Resources.GetString(Resource.String.ttr53));//Favoriye ekle
                    menu.Add(0, 1, 1, this.Resources.GetString(Resource.String.ttr56));//Favoriye ekle korumalı
                }
            }
        }

        public override bool OnContextItemSelected(IMenuItem item)
        {
            ISharedPreferences mySharedPreferences = this.GetSharedPreferences("RunningAssistant.preferences", FileCreationMode.Private);
            AdapterView.AdapterContextMenuInfo info = (AdapterView.AdapterContextMenuInfo)item.MenuInfo;
            // The adapter's item id is used as an index into tableItems, which relies on
            // HomeScreenAdapter returning the position as its id.
            int itemId = (int)info.Id;
            Portallar tableitem = tableItems[itemId];
            if (!url.Contains("tip=favori"))
            {
                // Adding needs a stream row and a stored xmlname other than "notmember"; otherwise
                // ttr49 is shown.
                if (tableitem.Stream != "" && mySharedPreferences.Contains("xmlname") && mySharedPreferences.GetString("xmlname", "") != "notmember")
                {
                    string link;
                    WebClient webClient = new WebClient();
                    webClient.Headers["User-Agent"] = "Mozilla/5.0 nordaBex_ANDROID (compatible; MSIE 10.0; Windows NT 6.2; WOW64; Trident/6.0)";
                    if (item.ToString() == this.Resources.GetString(Resource.String.ttr53))
                        link = root + "main/favekle.php?mac=" + mySharedPreferences.GetString("android_id", "") + "&xmlname=" + mySharedPreferences.GetString("xmlname", "") + "&isim=" + System.Net.WebUtility.UrlEncode(tableitem.Baslik.Replace("//", "")) + "&resim=" + System.Net.WebUtility.UrlEncode(tableitem.Logo.Replace("http://", "")) + "&stream=" + System.Net.WebUtility.UrlEncode(tableitem.Stream.Replace("http://", "")) + "&aciklama=" + System.Net.WebUtility.UrlEncode(tableitem.Aciklama.Replace("//", ""));
                    else
                        link = root + "main/favekle.php?mac=" + mySharedPreferences.GetString("android_id", "") + "&koruma=true&xmlname=" + mySharedPreferences.GetString("xmlname", "") + "&isim=" + System.Net.WebUtility.UrlEncode(tableitem.Baslik.Replace("//", "")) + "&resim=" + System.Net.WebUtility.UrlEncode(tableitem.Logo.Replace("http://", "")) + "&stream=" + System.Net.WebUtility.UrlEncode(tableitem.Stream.Replace("http://", "")) + "&aciklama=" + System.Net.WebUtility.UrlEncode(tableitem.Aciklama.Replace("//", ""));
                    try
                    {
                        // The response body is discarded; only a WebException is caught here.
                        webClient.DownloadData(link);
                        Toast.MakeText(this, tableitem.Baslik + this.Resources.GetString(Resource.String.ttr67), ToastLength.Long).Show();
                    }
                    catch (WebException)
                    {
                        Toast.MakeText(this, this.Resources.GetString(Resource.String.error), ToastLength.Long).Show();
                    }
                }
                else
                    Toast.MakeText(this, this.Resources.GetString(Resource.String.ttr49), ToastLength.Long).Show();
            }
            else
            {
                WebClient webClient = new WebClient();
                webClient.Headers["User-Agent"] = "Mozilla/5.0 nordaBex_ANDROID (compatible; MSIE 10.0; Windows NT 6.2; WOW64; Trident/6.0)";
                string link = root + "main/favsil.php?mac=" + mySharedPreferences.GetString("android_id", "") + "&xmlname=" + mySharedPreferences.GetString("xmlname", "") + "&stream=" + System.Net.WebUtility.UrlEncode(tableitem.Stream.Replace("http://", ""));
                try
                {
                    webClient.DownloadData(link);
                    Toast.MakeText(this, tableitem.Baslik + this.Resources.GetString(Resource.String.ttr50), ToastLength.Long).Show();
                }
                catch (WebException)
                {
                    Toast.MakeText(this, this.Resources.GetString(Resource.String.error), ToastLength.Long).Show();
                }
            }
            // Reports every context item as handled.
            return true;
        }
    }
}
