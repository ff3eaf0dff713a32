/*
 * Covers the branches behind the jobs: start-up failure and kept settings, the local list entry,
 * protected filtering, list errors, the version check, click routing, refused favourites and
 * registrations, the settings screen and empty details. Tests write the lists they need into the
 * shared Data folder with Write and List and open them with Open, so PortalServer serves them from
 * Root. Settings are changed through SetPref before a new Start. Data is static and shared by
 * every test class, so a test that rewrites a served file must put it back, as the version test
 * does.
 */
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using Android.Host;
using Android.Widget;
using nordaBex;
using Xunit;
using R = nordaBex.Resource.String;

namespace App.Tests
{
    // The rules and branches that the jobs rest on.
    public class RuleTests : AppTest
    {
        /// <summary>
        /// Builds a list file, each channel getting an empty logo_30x30 and description d before
        /// the given elements; List("&lt;title&gt;A&lt;/title&gt;") gives one channel with those
        /// two and title A inside items.
        /// </summary>
        static string List(params string[] channels) =>
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><items>" + string.Concat(channels.Select(c => "<channel><logo_30x30/><description>d</description>" + c + "</channel>")) + "</items>";

        [Fact]
        public void Start_toasts_an_error_when_the_address_service_fails()
        {
            // With the proxy closed the address service fails and the app stays on the splash
            // screen.
            Offline(Start);
            Assert.Equal("SplashActivity", Screen);
            // The expected toast depends on whether the test machine itself reports a network.
            Assert.Equal(new[] { S(NetworkInterface.GetIsNetworkAvailable() ? R.error : R.error1) }, Device.Toasts);
        }

        [Fact]
        public void Start_keeps_the_settings_of_an_earlier_run()
        {
            Start();
            SetPref("password", "kendi");
            // The second Start must keep both values; the start page has no filter=var, so the
            // protected Korumalı Film is listed too.
            SetPref("acilis_sayfam", Root + "filmler.xml");
            Start();
            Assert.Equal("kendi", Prefs.GetString("password", null));
            Assert.Equal(new[] { "Kısa Film", "Korumalı Film", "Belgesel", "Dailymotion Filmi" }, Rows());
        }

        [Fact]
        public void Json_list_adds_the_local_list_entry_only_for_an_existing_file_or_a_web_address()
        {
            // The default local list is sdcard/nordabex.xml inside the device folder that each
            // test gets new.
            var sdcard = Path.Combine(Device.Folder, "sdcard");
            Directory.CreateDirectory(sdcard);
            File.WriteAllText(Path.Combine(sdcard, "nordabex.xml"), List("<title>Yerel</title><stream_url>http://tv.example/y.mp4</stream_url>"));
            Start();
            // With that file the start list gains a fifth row titled ttr47.
            Assert.Equal(S(R.ttr47), Rows()[4]);
            Row(4);
            Assert.Equal(new[] { "Yerel" }, Rows());
            // An ftp address for the local list removes the row, although the sdcard file still
            // exists.
            SetPref("yerelxmladresigir", "ftp://tv.example/list.xml");
            Start();
            Assert.Equal(4, Rows().Length);
            // A web address brings the row back and opens the list that it names.
            SetPref("yerelxmladresigir", Root + "radyolar.xml");
            Start();
            Row(4);
            Assert.Equal(new[] { "Radyo Bir" }, Rows());
        }

        [Fact]
        public void Xml_protected_filter_follows_the_saved_start_page_not_the_list_address()
        {
            Start();
            // The saved start page has no filter=var, so the protected entry shows even though the
            // opened list address carries it.
            SetPref("acilis_sayfam", Root + "main/vip.php?mac=x&dummy=yok");
            Open(typeof(listele), Root + "filmler.xml?filter=var");
            Assert.Contains("Korumalı Film", Rows());
        }

        [Fact]
        public void Xml_entry_with_a_playlist_opens_it_even_with_a_stream()
        {
            // An entry with both playlist_url and stream_url must open the playlist and send
            // nothing to another app.
            Write("t/both.xml", List("<title>Both</title><playlist_url>" + Root + "radyolar.xml</playlist_url><stream_url>http://tv.example/a.mp4</stream_url>"));
            Start();
            Open(typeof(listele), Root + "t/both.xml");
            Row(0);
            Assert.Equal(new[] { "Radyo Bir" }, Rows());
            Assert.Empty(Device.SentToOtherApps);
        }

        [Fact]
        public void Text_without_a_list_toasts_ttr69_and_an_empty_start_page_toasts_ttr70()
        {
            Write("t/error.html", "<h1>The stream is down</h1>");
            Start();
            // android/version answers plain text, missing.xml gets 404 and error.html is a page
            // without items; each gives ttr69.
            Open(typeof(listele), Root + "android/version");
            Open(typeof(listele), Root + "missing.xml");
            Open(typeof(listele), Root + "t/error.html");
            Assert.Equal(new[] { S(R.ttr69), S(R.ttr69), S(R.ttr69) }, Device.Toasts);
            // An empty saved start page makes the next Start toast ttr70 instead.
            SetPref("acilis_sayfam", "");
            Start();
            Assert.Equal(new[] { S(R.ttr70) }, Device.Toasts);
        }

        [Fact]
        public void Version_check_toasts_a_different_short_reply_once_per_process()
        {
            try
            {
                // The portal trims version.txt, so 2.0 is the reply; it toasts ttr813 once the
                // first list is opened.
                Write("version.txt", "2.0");
                Start();
                Row(1);
                Assert.Equal(new[] { S(R.ttr813) }, Device.Toasts);
                // This reply, long and no version number, gives no toast on the second Start in
                // the same process.
                Write("version.txt", "20.0.0-an-error-page");
                Start();
                Assert.Empty(Device.Toasts);
            }
            finally
            {
                // Puts back 1.0 so the later tests, which share Data, see that reply.
                Write("version.txt", "1.0\n");
            }
        }

        [Fact]
        public void Clicks_send_outside_player_streams_to_another_app_others_to_detay_and_empty_entries_toast_ttr71()
        {
            // Five addresses that must go to another app: an .m3u8 playlist, rtmp, rtsp, mms and a
            // .ts file.
            var outside = new[] { "http://tv.example/a.m3u8", "rtmp://tv.example/a", "rtsp://tv.example/a", "mms://tv.example/a", "http://tv.example/a.ts" };
            // Two more rows follow: an empty stream_url at position 5 and a plain mp4 at 6.
            Write("t/route.xml", List(outside.Concat(new[] { "", "http://tv.example/a.mp4" }).Select(s => "<title>T</title><stream_url>" + s + "</stream_url>").ToArray()));
            Start();
            Open(typeof(listele), Root + "t/route.xml");
            // Rows 0 to 4 each send an intent; row 5 toasts ttr71.
            for (int i = 0; i < 6; i++)
                Row(i);
            Assert.Equal(outside, Device.SentToOtherApps.Select(i => i.Data.ToString()));
            // Every intent carries video/mp4 whatever the stream.
            Assert.All(Device.SentToOtherApps, i => Assert.Equal("video/mp4", i.Type));
            Assert.Equal(new[] { S(R.ttr71) }, Device.Toasts);
            Row(6);
            Assert.Equal("detay", Screen);
        }

        [Fact]
        public void Adding_a_favourite_needs_a_registered_mail_and_an_entry_with_a_stream()
        {
            Start();
            Row(1);
            // Before registering, holding an entry and choosing ttr53 only toasts ttr49.
            Device.Hold(0, S(R.ttr53));
            Assert.Equal(S(R.ttr49), Device.Toasts.Last());
            Device.Back();
            Register();
            Row(0);
            // After registering, the held entry is the first of start row 0's list; the same
            // refusal is expected, and the empty State shows that nothing was written.
            Device.Hold(0, S(R.ttr53));
            Assert.Equal(S(R.ttr49), Device.Toasts.Last());
            Assert.Empty(Directory.GetFiles(State));
        }

        [Fact]
        public void Registration_is_refused_for_an_empty_password_a_mail_without_at_and_by_the_server()
        {
            Start();
            // The empty password is refused and the settings screen stays open for the next tries.
            Register("");
            Type("editTextmail", "uye.example.com");
            Type("editTextparola", "12345");
            Tap("button_giris_ayar");
            Type("editTextmail", "uye@example.com");
            // A wrong password makes check.php answer nomember, which gives mailalreadyused.
            Type("editTextparola", "54321");
            Tap("button_giris_ayar");
            Type("editTextparola", "12345");
            // With the proxy closed the check fails and toasts error.
            Offline(() => Tap("button_giris_ayar"));
            Assert.Equal(new[] { S(R.mailandpassisempty), S(R.mailandpassisempty), S(R.mailalreadyused), S(R.error) }, Device.Toasts);
            Assert.Equal("ayarlar", Screen);
            Assert.Equal("notmember", Prefs.GetString("xmlname", null));
        }

        /// <summary>
        /// Each row gives the two box states and the suffixes expected after page for portal and
        /// acilis_sayfam; {root} and {xml} are filled in at run time, so false, true gives
        /// page&amp;filter=var and page&amp;filter=var&amp;tip=favori&amp;url=Root plus data/ and
        /// the xmlname.
        /// </summary>
        [Theory]
        [InlineData(true, false, "&dummy=yok", "&dummy=yok")]
        [InlineData(true, true, "&dummy=yok", "&dummy=yok&tip=favori&url={root}data/{xml}")]
        [InlineData(false, false, "&filter=var", "&filter=var")]
        [InlineData(false, true, "&filter=var", "&filter=var&tip=favori&url={root}data/{xml}")]
        public void Apply_builds_the_start_page_from_the_check_boxes(bool all, bool favourites, string portal, string start)
        {
            Start();
            Register();
            OpenSettings();
            // Taps only when the box differs, since each tap flips it.
            if (Device.Find<CheckBox>("cekofis").Checked != all)
                Tap("cekofis");
            if (Device.Find<CheckBox>("favoggle").Checked != favourites)
                Tap("favoggle");
            Type("editText_giris", "yeni");
            Type("editText_xmlyol", Root + "radyolar.xml");
            Tap("button_ayar_duzenle");
            // page carries the device id, which the first-run start page leaves out.
            var page = Root + "main/vip.php?mac=" + Prefs.GetString("android_id", null);
            Assert.Equal(page + portal, Prefs.GetString("portal", null));
            Assert.Equal(page + start.Replace("{root}", Root).Replace("{xml}", Prefs.GetString("xmlname", null)), Prefs.GetString("acilis_sayfam", null));
            Assert.Equal(("yeni", Root + "radyolar.xml"), (Prefs.GetString("password", null), Prefs.GetString("yerelxmladresigir", null)));
            Assert.Contains(S(R.settingsApplied), Device.Toasts);
        }

        [Fact]
        public void Settings_refuse_the_favourites_box_to_a_non_member_and_the_filter_box_changes_its_text()
        {
            Start();
            OpenSettings();
            // A non-member's tap on favoggle is undone and toasted.
            Tap("favoggle");
            Assert.False(Device.Find<CheckBox>("favoggle").Checked);
            Assert.Equal(new[] { S(R.favoritesNotAssigned) }, Device.Toasts);
            // Each tap on cekofis swaps its text between OfisPortal and filter_not_seen.
            Tap("cekofis");
            Assert.Equal(S(R.OfisPortal), Device.Find<CheckBox>("cekofis").Text);
            Tap("cekofis");
            Assert.Equal(S(R.filter_not_seen), Device.Find<CheckBox>("cekofis").Text);
        }

        [Fact]
        public void Settings_login_refuses_a_wrong_password()
        {
            Start();
            Device.Menu(S(R.ttr55));
            // Anything other than the stored nordabex is refused, keeping ayargiris open.
            Type("editText_giris", "nordabex2");
            Tap("buttongiris");
            Assert.Equal("ayargiris", Screen);
            Assert.Equal(new[] { S(R.wrong_password) }, Device.Toasts);
        }

        [Fact]
        public void Details_without_entries_show_and_play_their_own_no_video_entry()
        {
            Start();
            // detay opens without a Playlist extra.
            Open(typeof(detay));
            Assert.Equal("Sistemin oynatabileceği formatta video yok!", Device.Find<TextView>("AciklamaText").Text);
            Tap("btnGoToGoruntuleyBitti");
            // Its own no-video entry points at novideo.mp4 under Root.
            Assert.Equal(Root + "novideo.mp4", Device.SentToOtherApps.Single().Data.ToString());
        }
    }
}
