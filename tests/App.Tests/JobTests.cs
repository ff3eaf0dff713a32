/*
 * Drives each main job of the app end to end through the Device host: start, browsing, details,
 * search, stream resolution, playback, the options menu, favourites, settings login and member
 * registration. Every answer comes from PortalServer through the proxy that AppTest sets, so
 * lists, the member check and the favourites file come from the copied data and the State folder.
 * Offline swaps in a closed proxy around single steps to reach the error toasts.
 */
using System.IO;
using System.Linq;
using Android.Host;
using Android.Widget;
using nordaBex;
using Xunit;
using R = nordaBex.Resource.String;

namespace App.Tests
{
    // One short test for each job, driven as a person would through the phone.
    public class JobTests : AppTest
    {
        /// <summary>
        /// Registering stores this as the xmlname preference, and favekle.php and favsil.php keep a
        /// file of this name in State, which the AppTest constructor empties before each test.
        /// </summary>
        const string MemberFavourites = "2f102f223e10a1b9f72cfcd2bcad42be.xml"; // MD5 of uye@example.com

        [Fact]
        public void Start_gets_the_root_fills_the_first_run_settings_and_opens_the_start_list()
        {
            Start();
            Assert.Equal(new[] { "listele" }, Device.Stack.Select(a => a.GetType().Name));
            Assert.Equal(new[] { "Portals", "Movie Box", "Search Modules", "Radios" }, Rows());
            // The address service answers any outside-host request carrying mac with Root in
            // Base64, and that value is what the test expects saved as root.
            Assert.Equal(Root, Prefs.GetString("root", null));
            Assert.Equal("nordabex", Prefs.GetString("password", null));
            // mac is still empty on the first run, and filter=var is the part that keeps protected
            // entries out of lists opened from this start page.
            Assert.Equal(Root + "main/vip.php?mac=&filter=var", Prefs.GetString("acilis_sayfam", null));
            Assert.Equal("notmember", Prefs.GetString("favori", null));
            Assert.Matches("^[0-9a-f]{16}$", Prefs.GetString("android_id", null));
        }

        [Fact]
        public void Browse_shows_a_sub_list_without_protected_entries()
        {
            Start();
            // Row 1 is Movie Box. Korumalı Film, which Start_keeps_the_settings_of_an_earlier_run
            // sees when the start page lacks filter=var, is missing here.
            Row(1);
            Assert.Equal(new[] { "Kısa Film", "Belgesel", "Dailymotion Filmi" }, Rows());
            // Text1 is each row's second line; for the second entry it is the ttr42 string.
            Assert.Equal(new[] { "Kısa bir film", S(R.ttr42), "Dış sitedeki film" }, Rows(Resource.Id.Text1));
        }

        [Fact]
        public void Open_a_video_shows_its_details()
        {
            Start();
            Row(1);
            // Opening the Dailymotion entry needs a request to resolve it, so with the proxy
            // closed it toasts error and the list stays open for Row(0).
            Offline(() => Row(2));
            Assert.Equal(new[] { S(R.error) }, Device.Toasts);
            Row(0);
            Assert.Equal("detay", Screen);
            Assert.Equal("Kısa bir film", Device.Find<TextView>("AciklamaText").Text);
            // A plain link gives a single quality entry that carries the entry's own title.
            Assert.Equal("Kısa Film", Device.Find<Spinner>("KalitePicker").GetItemAtPosition(0));
        }

        [Fact]
        public void Search_adds_the_typed_text_to_the_entry_address_and_lists_the_results()
        {
            Start();
            Row(2);
            Assert.Equal("arama", Screen);
            // main/ara.php matches titles across every data XML file ignoring case, so DAILY finds
            // Dailymotion Filmi.
            Type("aramatext", "DAILY");
            Tap("aramabutton");
            // The results open as a second listele on top of the first.
            Assert.Equal(new[] { "listele", "listele" }, Device.Stack.Select(a => a.GetType().Name));
            Assert.Equal(new[] { "Dailymotion Filmi" }, Rows());
        }

        [Fact]
        public void Resolve_turns_a_video_page_into_one_stream_per_quality()
        {
            var streams = new parser().coz(new Portallar { Baslik = "Film", Stream = "http://www.dailymotion.com/video/x7demo" });
            Assert.Equal(new[] { "240p", "720p" }, streams.Select(s => s.Baslik));
            Assert.Equal("http://www.dailymotion.com/cdn/x7demo-720.mp4", streams[1].Stream);
        }

        [Fact]
        public void Watch_plays_the_picked_quality_in_another_app()
        {
            Start();
            Row(1);
            Row(2);
            // Position 1 is the 720p entry, as
            // Resolve_turns_a_video_page_into_one_stream_per_quality shows.
            Device.Run(() => Device.Find<Spinner>("KalitePicker").SetSelection(1));
            Tap("btnGoToGoruntuleyBitti");
            // Single fails the test if the tap sent no intent or more than one.
            var intent = Device.SentToOtherApps.Single();
            Assert.Equal((Android.Content.Intent.ActionView, "video/mp4", "http://www.dailymotion.com/cdn/x7demo-720.mp4"),
                (intent.Action, intent.Type, intent.Data.ToString()));
        }

        [Fact]
        public void Options_menu_opens_the_settings_login_or_says_there_are_no_favourites()
        {
            Start();
            // Device.Menu returns the option items on show and picks the one named; with no
            // favourites ttr53 only toasts ttr57.
            Assert.Equal(new[] { S(R.ttr55), S(R.ttr53) }, Device.Menu(S(R.ttr53)));
            Assert.Equal(new[] { S(R.ttr57) }, Device.Toasts);
            Device.Menu(S(R.ttr55));
            // Choosing ttr55 leaves only ayargiris on the stack.
            Assert.Equal(new[] { "ayargiris" }, Device.Stack.Select(a => a.GetType().Name));
        }

        [Fact]
        public void Favourites_are_added_listed_and_removed_on_the_portal()
        {
            Start();
            Register();
            Row(1);
            // Each hold picks a row and a menu item; adds go to favekle.php, which appends a
            // channel to the member's file in State.
            Device.Hold(0, S(R.ttr53));
            Device.Hold(2, S(R.ttr56));
            // The add for row 1 runs with the proxy closed and must end in the error toast.
            Offline(() => Device.Hold(1, S(R.ttr53)));
            Assert.Equal(S(R.error), Device.Toasts.Last());
            var file = Path.Combine(State, MemberFavourites);
            // favekle.php writes protected only when koruma is true, so one of the two added
            // entries went in marked protected.
            Assert.Contains("<protected>True</protected>", File.ReadAllText(file));
            Device.Menu(S(R.ttr53));
            // Only Kısa Film is listed although the file also holds the Dailymotion entry.
            Assert.Equal(new[] { "Kısa Film" }, Rows());
            Offline(() => Device.Hold(0, S(R.ttr53_2)));
            Assert.Equal(S(R.error), Device.Toasts.Last());
            Assert.Equal(new[] { S(R.ttr53_2) }, Device.Hold(0, S(R.ttr53_2)));
            Assert.Equal("Kısa Film" + S(R.ttr50), Device.Toasts.Last());
            Assert.DoesNotContain("Kısa Film", File.ReadAllText(file));
            Assert.Contains("<stream_url>http://www.dailymotion.com/video/x7demo</stream_url>", File.ReadAllText(file));
            Device.Menu(S(R.ttr52));
            // ttr52 goes back to the four start rows.
            Assert.Equal(4, Rows().Length);
        }

        [Fact]
        public void Settings_login_shows_the_device_id_and_takes_the_saved_password()
        {
            Start();
            Device.Menu(S(R.ttr55));
            // The login text ends with the 16-character hex device id saved at first run.
            Assert.EndsWith(Prefs.GetString("android_id", null), Device.Find<TextView>("textViewgiris").Text);
            // nordabex is the password that the first run stores.
            Type("editText_giris", "nordabex");
            Tap("buttongiris");
            Assert.Equal(new[] { "ayarlar" }, Device.Stack.Select(a => a.GetType().Name));
        }

        [Fact]
        public void Settings_register_a_mail_for_server_favourites_and_erase_it()
        {
            Start();
            // check.php answers okmember when a trimmed line of members.txt equals mail, a space
            // and password; Register's default 12345 gives that match.
            Register();
            Assert.Equal(new[] { S(R.mailregisteredSucsess) }, Device.Toasts);
            Assert.Equal("listele", Screen);
            Assert.Equal(MemberFavourites, Prefs.GetString("xmlname", null));
            Assert.Equal(Prefs.GetString("portal", null) + "&tip=favori&url=" + Root + "data/" + MemberFavourites, Prefs.GetString("favori", null));
            OpenSettings();
            Assert.Equal("uye@example.com", Device.Find<TextView>("editTextmail").Text);
            // Tapping the button again with the mail already registered erases it, resetting mail
            // and xmlname and going back to the list.
            Tap("button_giris_ayar");
            Assert.Equal(S(R.notmember), Prefs.GetString("mail", null));
            Assert.Equal("notmember", Prefs.GetString("xmlname", null));
            Assert.Equal(new[] { "listele" }, Device.Stack.Select(a => a.GetType().Name));
        }
    }
}
