/*
 * Checks parser.coz site by site, writing the outside page with AppTest.Write under web/HOST/PATH
 * just before each call. PortalServer answers the proxied request for that host from the file,
 * matching on the path alone, so query strings in the links never pick the file. Assertions
 * compare the labels in Baslik and the addresses in Stream of the returned entries.
 */
using System.Linq;
using nordaBex;
using Xunit;

namespace App.Tests
{
    // parser.coz on outside pages that the portal replacement serves from data/web.
    public class ParserTests : AppTest
    {
        /// <summary>
        /// Wraps a link in a Portallar titled Film and returns an array so tests can index the
        /// results.
        /// </summary>
        static Portallar[] Coz(string stream) => new parser().coz(new Portallar { Baslik = "Film", Stream = stream }).ToArray();

        [Fact]
        public void Dailymotion_labels_keys_in_order_and_reads_the_numeric_map_without_keys()
        {
            Write("web/www.dailymotion.com/video/keys", @"{""stream_h264_hd1080_url"":""http:\/\/d.example\/a"",""stream_h264_hd_url"":""http:\/\/d.example\/b"",""stream_h264_hq_url"":""http:\/\/d.example\/c"",""stream_h264_ld_url"":""http:\/\/d.example\/d"",""stream_h264_url"":""http:\/\/d.example\/e"",}");
            var keys = Coz("http://www.dailymotion.com/video/keys");
            Assert.Equal(new[] { "1080p", "720p", "480p", "360p", "240p" }, keys.Select(s => s.Baslik));
            Assert.Equal("http://d.example/e", keys[4].Stream);
            // Without those keys the qualities map is read, each numeric key such as 380 kept as
            // the label as it stands.
            Write("web/www.dailymotion.com/video/map", @"""qualities"":{""380"":[{""type"":""video\/mp4"",""url"":""http:\/\/d.example\/380.mp4""}],""720"":[{""type"":""video\/mp4"",""url"":""http:\/\/d.example\/720.mp4""}]}");
            var map = Coz("http://www.dailymotion.com/video/map");
            Assert.Equal(new[] { ("380", "http://d.example/380.mp4"), ("720", "http://d.example/720.mp4") }, map.Select(s => (s.Baslik, s.Stream)));
        }

        [Fact]
        public void Vimeo_rewrites_the_link_to_the_player_and_reads_the_first_progressive_block()
        {
            Write("web/player.vimeo.com/video/77", @"""progressive"":[{""url"":""http://v.example/360.mp4"",""quality"":""360p""},{""url"":""http://v.example/720.mp4"",""quality"":""720p""}],""hls"":{""url"":""http://v.example/hls"",""quality"":""auto""}");
            // Stream is checked afterwards because coz rewrites it on this same object to the
            // player address, the one whose page is written above.
            var film = new Portallar { Stream = "http://vimeo.com/77" };
            var streams = new parser().coz(film);
            Assert.Equal("http://player.vimeo.com/video/77", film.Stream);
            // Only the progressive entries come back; the hls block with quality auto gives none.
            Assert.Equal(new[] { ("360p", "http://v.example/360.mp4"), ("720p", "http://v.example/720.mp4") }, streams.Select(s => (s.Baslik, s.Stream)));
        }

        [Fact]
        public void Vk_falls_back_to_the_inline_player_page_and_watchcinema_hands_its_iframe_to_it()
        {
            // The API answers with an error object, so the streams must come from al_video.php,
            // served whatever its query.
            Write("web/api.vk.com/method/video.getEmbed", @"{""error"":{""error_code"":15,""error_msg"":""Access denied""}}");
            // Each slash here sits behind two backslashes, yet the expected addresses are plain;
            // url240, the only http address, is not among them.
            Write("web/vk.com/al_video.php", @"""url240"":""http:\\/\\/vk.example\\/240.mp4"",""url360"":""https:\\/\\/vk.example\\/360.mp4"",""url720"":""https:\\/\\/vk.example\\/720.mp4""");
            var expected = new[] { ("360", "https://vk.example/360.mp4"), ("720", "https://vk.example/720.mp4") };
            Assert.Equal(expected, Coz("http://vk.com/video_ext.php?oid=5&id=6&hash=7").Select(s => (s.Baslik, s.Stream)));
            // The watchcinema page holds only an iframe to a vkontakte.ru link with &amp;
            // entities, and the expected result equals the vk.com one.
            Write("web/watchcinema.ru/film/1", @"<iframe src=""http://vkontakte.ru/video_ext.php?oid=5&amp;id=6&amp;hash=7"" width=""600"">");
            Assert.Equal(expected, Coz("http://watchcinema.ru/film/1").Select(s => (s.Baslik, s.Stream)));
        }

        [Fact]
        public void Ok_ru_fills_four_quality_positions_from_the_first_link()
        {
            // Two links on the page; only the first, id=1, is used.
            Write("web/m.ok.ru/video/42", @"<a class=""v"" href=""https://ok.example/v?id=1&amp;st.mq=3&amp;sig=s"">a</a><a class=""v"" href=""https://ok.example/v?id=2&amp;st.mq=3&amp;sig=s"">b</a>");
            var streams = Coz("http://ok.ru/videoembed/42");
            Assert.Equal(new[] { "240p", "360p", "480p", "720p" }, streams.Select(s => s.Baslik));
            // Position 2 is 480p and carries st.mq=2 where the page had 3, with &amp; decoded to
            // &.
            Assert.Equal("https://ok.example/v?id=1&st.mq=2&sig=s", streams[2].Stream);
        }

        [Fact]
        public void Docs_google_reads_the_known_itag_prefixes_and_skips_the_others()
        {
            // itag 22 gives 720p and 18 gives 240p; 43 has no label and is skipped.
            Write("web/docs.google.com/file/d/abc/preview", @"[""fmt_stream_map"",""22|http://g.example/720.mp4,43|http://g.example/webm,18|http://g.example/240.mp4""]");
            Assert.Equal(new[] { ("720p", "http://g.example/720.mp4"), ("240p", "http://g.example/240.mp4") },
                Coz("http://docs.google.com/file/d/abc/preview").Select(s => (s.Baslik, s.Stream)));
        }

        [Fact]
        public void Imdb_gives_one_entry_for_each_of_its_three_formats()
        {
            // The page sits at the link's path plus /embed, so that is the address coz fetches.
            Write("web/www.imdb.com/video/imdb/vi9/imdb/embed", @"""videoUrl"":""http://i.example/v.mp4""");
            Assert.Equal(new[] { ("SD", "http://i.example/v.mp4"), ("480p", "http://i.example/v.mp4"), ("720p", "http://i.example/v.mp4") },
                Coz("http://www.imdb.com/video/imdb/vi9/imdb").Select(s => (s.Baslik, s.Stream)));
        }

        [Fact]
        public void Myvideo_gives_no_entry_when_its_file_address_does_not_redirect()
        {
            // The file address answers 200 with a body instead of a redirect, so the result is
            // empty.
            Write("web/embed.myvideo.az/v1", "'file': 'http://files.myvideo.az/v1.mp4'");
            Write("web/files.myvideo.az/v1.mp4", "video");
            Assert.Empty(Coz("http://embed.myvideo.az/v1"));
        }

        [Fact]
        public void Other_links_pass_through_and_handlers_that_keep_stream_check_add_the_link_after_their_result()
        {
            // No page is written for tv.example; the link comes back unchanged as the single
            // entry.
            Assert.Equal(new[] { "http://tv.example/film.mp4" }, Coz("http://tv.example/film.mp4").Select(s => s.Stream));
            Write("web/www.canlitv.com/trt", @"player.setup({ file: ""http://c.example/trt.m3u8"" });");
            // The file address read from player.setup comes first, then the page link itself.
            Assert.Equal(new[] { "http://c.example/trt.m3u8", "http://www.canlitv.com/trt" }, Coz("http://www.canlitv.com/trt").Select(s => s.Stream));
        }
    }
}
