/*
 * Resolves one playlist entry into playable stream entries by matching markers in its Stream link,
 * fetching host pages or APIs through cek and pulling media URLs out with regular expressions or
 * query-string parsing. coz runs every host block whose marker the link contains, not just the
 * first, and each block appends new Portallar entries that copy Aciklama, Koruma, Logo and Resim
 * from the input. Results build up in the shared deneme list, which parser_list then points to and
 * coz returns. stream_check decides whether the unchanged input is also appended as a last entry.
 * No step catches exceptions, so network failures in cek and out-of-range index lookups on short
 * links propagate to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Net;
using Newtonsoft.Json.Linq;
namespace nordaBex
{
    /// <summary>
    /// Holds state across calls. deneme and stream_check are set only at construction and by coz,
    /// so one instance keeps earlier results and its cleared stream_check for any later call. The
    /// watchcinema branch creates a fresh instance for its nested lookup.
    /// </summary>
    class parser
    {
        /// <summary>
        /// Quality label shared by the plus.google.com and picasaweb branches. It is only
        /// overwritten when a link matches one of the known itag patterns, so a link that matches
        /// none reuses the label left by the previous link, or null if none was set yet.
        /// </summary>
        public string gogle_plus_qual;
        /// <summary>
        /// Query parameters decoded from the get_video_info response that ended the retry loop in
        /// the youtube branch, or from the last attempt if none had a stream map; the stream list
        /// is read from here afterwards.
        /// </summary>
        public System.Collections.Specialized.NameValueCollection youtube_parameters;
        /// <summary>
        /// Set to the deneme list itself at the end of coz when the input has a Stream, so both
        /// names refer to one list object; it stays null on a new instance until that happens.
        /// </summary>
        public List<Portallar> parser_list;
        /// <summary>
        /// Starts true; most host branches set it false when they handle the link, and if it is
        /// still true after all branches coz appends the input unchanged. The canlitv, videotoken,
        /// rmtprsr and film0n branches leave it true, so their resolved entry is followed by the
        /// original entry as well. Nothing in this class sets it back to true.
        /// </summary>
        bool stream_check = true;
        /// <summary>
        /// Collects every entry produced by coz on this instance; nothing here clears it, so
        /// repeated calls on one parser append to the same list.
        /// </summary>
        List<Portallar> deneme = new List<Portallar>();
        /// <summary>
        /// Returns the resolved entries for film_data. Every if block below tests the same Stream
        /// text, so a link containing several markers passes through each matching block in order
        /// and gets entries from all of them. The vimeo block rewrites film_data.Stream, and blocks
        /// after it test the rewritten link. A null or empty Stream skips all work.
        /// </summary>
        public List<Portallar> coz(Portallar film_data)
        {
            
       
            // All resolution, the fallback entry and the assignment of parser_list happen inside
            // this check.
            if (!string.IsNullOrEmpty(film_data.Stream))
            {
                 //* canlitv
                if (film_data.Stream.Contains("canlitv.com"))
                {
                    // The first quoted value after "file:" in the fetched page is taken as the
                    // stream URL.
                    string oynat = cek(film_data.Stream);
                    Match sub_url = Regex.Match(oynat, "file:.*?\"(.*?)\"");
                    // The "http:" test used here and in most blocks below rejects the empty group
                    // of a failed match, and also rejects https links, because "https:" does not
                    // contain "http:".
                    if (sub_url.Groups[1].Value.Contains("http:"))
                    {
                        // Keeps the input title; Playlist is set to an empty string on every entry
                        // coz builds.
                        Portallar sub_menu = new Portallar();
                        sub_menu.Baslik = film_data.Baslik;
                        sub_menu.Stream = sub_url.Groups[1].Value;
                        sub_menu.Aciklama = film_data.Aciklama;
                        sub_menu.Koruma = film_data.Koruma;
                        sub_menu.Logo = film_data.Logo;
                        sub_menu.Playlist = "";
                        sub_menu.Resim = film_data.Resim;
                        deneme.Add(sub_menu);
                        
                    }
                }
                
                //* video token
                if (film_data.Stream.Contains("videotoken.tmgrup"))
                {
                    string oynat = cek(film_data.Stream);
                    // Takes the first "Url" string value that is followed by a comma in the
                    // response.
                    Match sub_url = Regex.Match(oynat, "\"Url\":\"(.*?)\",");
                    if (sub_url.Groups[1].Value.Contains("http:"))
                    {
                        Portallar sub_menu = new Portallar();
                        sub_menu.Baslik = film_data.Baslik;
                        sub_menu.Stream = sub_url.Groups[1].Value;
                        sub_menu.Aciklama = film_data.Aciklama;
                        sub_menu.Koruma = film_data.Koruma;
                        sub_menu.Logo = film_data.Logo;
                        sub_menu.Playlist = "";
                        sub_menu.Resim = film_data.Resim;
                        deneme.Add(sub_menu);
                    }
                }
                //*dailymotion
                if (film_data.Stream.Contains("dailymotion"))
                {
                    // Setting stream_check false here and in the other blocks that do so
                    // suppresses the fallback entry even when the block finds no stream.
                    stream_check = false;
                    string oynat = cek(film_data.Stream);
                    // Each match captures the key suffix after stream_h264 in group 1 and the raw
                    // JSON value up to the next comma in group 2, which still holds quotes and
                    // escaped slashes.
                    MatchCollection sub_url = Regex.Matches(oynat, "stream_h264(.*?)\":(.*?),");
                   
                    if (sub_url.Count > 0)
                    {
                        foreach (Match match in sub_url)
                        {
                            // Only values containing "http:" become entries.
                            if (match.Groups[2].Value.Contains("http:"))
                            {
                                Portallar sub_menu = new Portallar();
                                // Replace order matters: "_url" ends every other key, so it is
                                // replaced last. "_hq_url" becomes "480p", a bare stream_h264_url
                                // key leaves "_url" and becomes "240p", and an unlisted suffix
                                // such as "_hd720_url" turns into "_hd720240p".
                                sub_menu.Baslik = match.Groups[1].Value.Replace("_hd1080_url", "1080p").Replace("_hd_url", "720p").Replace("_hq_url", "480p").Replace("_ld_url", "360p").Replace("_url", "240p");
                                // Removing backslashes and quotes turns a JSON value like
                                // "http:\/\/host\/v.mp4" with its surrounding quotes into a plain
                                // URL.
                                sub_menu.Stream = match.Groups[2].Value.Replace("\\", "").Replace("\"", "");
                                sub_menu.Aciklama = film_data.Aciklama;
                                sub_menu.Koruma = film_data.Koruma;
                                sub_menu.Logo = film_data.Logo;
                                sub_menu.Playlist = "";
                                sub_menu.Resim = film_data.Resim;
                                deneme.Add(sub_menu);
                            }
                        }
                    }
                    else
                    {
                        // Used only when no stream_h264 keys exist: reads items shaped like
                        // "720":[{"type":"video\/mp4","url":"..."}], where the numeric key becomes
                        // the title and the url value the stream.
                        MatchCollection sub_url2 = Regex.Matches(oynat, "\"(\\d+)\":.*?{\"type\":\"video\\\\\\/mp4\",\"url\":\"([^\"]+)\"}\\]");
                        foreach (Match match2 in sub_url2)
                        {
                            if (match2.Groups[2].Value.Contains("http:"))
                            {
                                Portallar sub_menu = new Portallar();
                                sub_menu.Baslik = match2.Groups[1].Value;
                                sub_menu.Stream = match2.Groups[2].Value.Replace("\\", "").Replace("\"", "");
                                sub_menu.Aciklama = film_data.Aciklama;
                                sub_menu.Koruma = film_data.Koruma;
                                sub_menu.Logo = film_data.Logo;
                                sub_menu.Playlist = "";
                                sub_menu.Resim = film_data.Resim;
                                deneme.Add(sub_menu);
                            }
                        }
                    }
                }
                
                //*youtube
                if (film_data.Stream.Contains("youtube.com"))
                {
                    stream_check = false;
                    string youtube_parser = film_data.Stream.Replace("http:", "").Replace("https:", "");
                    youtube_parser = youtube_parser.Replace("//www.youtube.com/watch?v=", "").Replace("//www.youtube.com/embed/", "");
                    // The el values are tried in order, the last one sending no el parameter at
                    // all.
                    string[] el_param = { "&el=embedded", "&el=detailpage", "&el=vevo", "" };

                    foreach (string el_type in el_param)
                    {

                        // The id and el value go into a get_video_info query with fixed ps, gl and
                        // hl values; if cek throws, the loop and coz end with that exception.
                        string youtube_link = "http://www.youtube.com/get_video_info?&video_id=" + youtube_parser + el_type + "&ps=default&eurl=&gl=US&hl=en";
                        string youtube_parameter = cek(youtube_link);
                        youtube_parameters = System.Web.HttpUtility.ParseQueryString(youtube_parameter);
                        // The loop ends as soon as either stream map key is present, but only
                        // url_encoded_fmt_stream_map is read afterwards.
                        if (!(youtube_parameters["url_encoded_fmt_stream_map"] == null) | !(youtube_parameters["fmt_url_map"] == null))
                        {
                            break;
                        }
                    }
                    // If no attempt returned url_encoded_fmt_stream_map, including when only
                    // fmt_url_map was present, the indexer gives null and Split throws a
                    // NullReferenceException out of coz.
                    string[] youtube_streams = youtube_parameters["url_encoded_fmt_stream_map"].Split(',');
                    // Each comma-separated item is itself a query string holding itag and url.
                    foreach (string youtube_stream in youtube_streams)
                    {
                        Portallar sub_menu = new Portallar();
                        string qualty = System.Web.HttpUtility.ParseQueryString(youtube_stream)["itag"];
                        if (qualty == "37" | qualty == "22" | qualty == "35" | qualty == "18" | qualty == "36" | qualty == "84")
                        {
                            
                            switch (qualty)
                            {
                                case "37":
                                    sub_menu.Baslik = "1080p";
                                    break;
                                case "22":
                                    sub_menu.Baslik = "720p";
                                    break;
                                case "35":
                                    sub_menu.Baslik = "480p";
                                    break;
                                case "18":
                                    sub_menu.Baslik = "360p";
                                    break;
                                case "36":
                                    sub_menu.Baslik = "240p";
                                    break;
                                case "84":
                                    sub_menu.Baslik = "720p";
                                    break;
                               
                            }
                            // An item without a url key leaves Stream null on the entry.
                            sub_menu.Stream = System.Web.HttpUtility.ParseQueryString(youtube_stream)["url"];
                            sub_menu.Aciklama = film_data.Aciklama;
                            sub_menu.Koruma = film_data.Koruma;
                            sub_menu.Logo = film_data.Logo;
                            sub_menu.Playlist = "";
                            sub_menu.Resim = film_data.Resim;
                            deneme.Add(sub_menu);
                        }
                    }

                }

                //*vk.com
                if (film_data.Stream.Contains("vk.com"))
                {
                    stream_check = false;
                    string vk_link = film_data.Stream;
                    vk_link = vk_link.Replace("https", "http").Replace("'http://www.", "'http://").Replace("?", "&");
                    // Each parameter is read by parsing the whole link again; a missing key gives
                    // null, which concatenates into the API URL as an empty string.
                    string oid = System.Web.HttpUtility.ParseQueryString(vk_link).Get("oid");
                    string hash = System.Web.HttpUtility.ParseQueryString(vk_link).Get("hash");
                    string id = System.Web.HttpUtility.ParseQueryString(vk_link).Get("id");
                    vk_link = "http://api.vk.com/method/video.getEmbed?oid=" + oid + "&video_id=" + id + "&embed_hash=" + hash;
                    string source = cek(vk_link);
                    // A non-empty error_msg in the API reply switches to the al_video.php page
                    // keyed by oid and id joined with an underscore.
                    Match match = Regex.Match(source, "error_msg\":\"([^\"]+)");
                    if (!string.IsNullOrEmpty(match.Groups[1].Value))
                    {
                        vk_link = "http://vk.com/al_video.php?act=show_inline&al=1&video=" + oid + "_" + id;
                        source = cek(vk_link);
                        // Pairs of backslashes are removed from that page before the URL pattern
                        // runs.
                        source = source.Replace("\\\\", "");
                    }
                    // Matches keys like url720 so group 1 is a three-digit height used as the
                    // title; unlike most other blocks, only values containing "https:" are kept
                    // here.
                    MatchCollection sub_url = Regex.Matches(source, "url(\\d\\d\\d)\":\"(.*?)\"");
                    foreach (Match match1 in sub_url)
                    {
                        if (match1.Groups[2].Value.Contains("https:"))
                        {
                            Portallar sub_menu = new Portallar();
                            sub_menu.Baslik = match1.Groups[1].Value;
                            // Escaping backslashes and stray quotes are stripped from the URL.
                            sub_menu.Stream = match1.Groups[2].Value.Replace("\\", "").Replace("\"", "");
                            sub_menu.Aciklama = film_data.Aciklama;
                            sub_menu.Koruma = film_data.Koruma;
                            sub_menu.Logo = film_data.Logo;
                            sub_menu.Playlist = "";
                            sub_menu.Resim = film_data.Resim;
                            deneme.Add(sub_menu);
                        }
                    }

                }

                //*vid.ag
                if (film_data.Stream.Contains("vid.ag"))
                {
                    stream_check = false;

                    string url_vidag = film_data.Stream;

                    string source_vidag = cek(url_vidag);

                    // The media host is taken from the first img src on the page; it is used as
                    // found, even if empty, since only the eval text decides the branch below.
                    Match regex_image_vidag = Regex.Match(source_vidag, "img src=\"http://(.*?)/");

                    // The packed script is taken from the first "eval" up to the end of its line.
                    Match eval_text_vidag = Regex.Match(source_vidag, "(eval.*?)\\n");

                    string eval_text_vidag_text = eval_text_vidag.Groups[1].Value;

                    string[] link_vidag;

                    string[] link_detay;
                    int say;
                    // The packed eval script holds a pipe-separated word list. The word list
                    // is used only with at least 111 entries, for the fixed indexes 39 and 110.
                    string[] streaming_data_vidag = Regex.Match(eval_text_vidag_text, "'([a-zA-Z0-9_|]{30,})'").Groups[1].Value.Split('|');
                    if (eval_text_vidag_text.Contains("eval") && streaming_data_vidag.Length > 110)
                    {
                        link_vidag = new string[] { "http://" + regex_image_vidag.Groups[1].Value + "/" + streaming_data_vidag[39] + "/v.mp4", "http://" + regex_image_vidag.Groups[1].Value + "/" + streaming_data_vidag[110] + "/v.mp4" };
                        link_detay = new string[] { "SD", "HD", };
                    }
                    else
                    {
                        // With no usable packed script, one placeholder entry labelled "Video Yok" is
                        // listed. link_detay must stay the same length as link_vidag, because they
                        // are indexed together by say.
                        link_vidag = new string[] { "http://media-files.example/novideo.mp4" };
                        link_detay = new string[] { "Video Yok"};
                    }
                   // say walks link_vidag and link_detay in step, so titles come out as SD then
                   // HD, or the single Video Yok title.
                   say = 0;
                    foreach (string video_link in link_vidag)
                    {
                        Portallar sub_menu = new Portallar();
                        sub_menu.Baslik = link_detay[say];
                        sub_menu.Stream = video_link;
                        sub_menu.Aciklama = film_data.Aciklama;
                        sub_menu.Koruma = film_data.Koruma;
                        sub_menu.Logo = film_data.Logo;
                        sub_menu.Playlist = "";
                        sub_menu.Resim = film_data.Resim;
                        deneme.Add(sub_menu);
                        say++;   
                    }
                }

                //*ok.ru
                if (film_data.Stream.Contains("ok.ru/videoembed") | film_data.Stream.Contains("odnoklassniki.ru/video") | film_data.Stream.Contains("odnoklassniki.ru/videoembed"))
                {
                    stream_check = false;

                    CookieContainer cookies = new CookieContainer();
                    cookies.Add(new Cookie("my_cookie", "cookie_value", "/", "mysite"));
                    CookieAwareWebClient browser = new CookieAwareWebClient(cookies);
                                     
                   
                    string okru_link = film_data.Stream;
                    //odnoklassniki.ru/video/93445568237 ok.ru/videoembed/1082922391329
                    okru_link = okru_link.Replace("odnoklassniki.ru/videoembed", "ok.ru/videoembed").Replace("odnoklassniki.ru/video", "ok.ru/videoembed").Replace( "ok.ru/videoembed/", "m.ok.ru/video/");
                    string source_okru = cek( okru_link);
                    // Removing "amp;" turns "&amp;" into "&". Removing backslashes undoes JSON
                    // escaping before the link regex runs.
                    source_okru = source_okru.Replace("amp;", "").Replace("\\", "");
                    // The st.mq value in every link is replaced by the marker tezmenya, which the
                    // loop below swaps for 0 to 3 to build one link per quality.
                    source_okru = Regex.Replace(source_okru, "&st.mq=(.*?)&", "&st.mq=tezmenya&");
                    // Captures each href value that starts with h, without that h; it is put back
                    // when the Stream is built.
                    MatchCollection url_okru = Regex.Matches(source_okru, "\" href=\"h(.*?)\"");
                    // say lives outside the foreach and is never reset, so the while loop runs its
                    // four steps on the first matched href only; later hrefs find say already at
                    // 4. If that first href does not contain "ttps:", no entry is added at all.
                    int say = 0;
                    foreach (Match match in url_okru)
                    {
                        while (say <4)
                        {
                            if (match.Groups[1].Value.Contains("ttps:"))
                            {
                                Portallar sub_menu = new Portallar();
                                // say values 0, 1, 2 and 3 give 240p, 360p, 480p and 720p, and the
                                // same number replaces tezmenya, so the 480p entry carries
                                // st.mq=2.
                                if (say == 0) { sub_menu.Baslik = "240p"; }
                                if (say == 1) { sub_menu.Baslik = "360p"; }
                                if (say == 2) { sub_menu.Baslik = "480p"; }
                                if (say == 3) { sub_menu.Baslik = "720p"; }
                                sub_menu.Stream = "h" + match.Groups[1].Value.Replace("tezmenya", say.ToString()); ;
                                sub_menu.Aciklama = film_data.Aciklama;
                                sub_menu.Koruma = film_data.Koruma;
                                sub_menu.Logo = film_data.Logo;
                                sub_menu.Playlist = "";
                                sub_menu.Resim = film_data.Resim;
                                deneme.Add(sub_menu);
                            }
                            say++;
                        
                        }
                    }
                }

                 //*remote_parser
                if (film_data.Stream.Contains("rmtprsr"))
                {
                    string uzakta = "http://media-files.example/e2aramamodulleri/remote_parser.php?code=" + film_data.Stream.Replace("http://rmtprsr/", "");
                    string sonuc = cek(uzakta);
                    // The whole response body becomes the Stream when it contains "http:".
                    if (sonuc.Contains("http:"))
                    {

                        Portallar sub_menu = new Portallar();
                        sub_menu.Baslik = film_data.Baslik;

                        sub_menu.Stream = sonuc;
                        sub_menu.Aciklama = film_data.Aciklama;
                        sub_menu.Koruma = film_data.Koruma;
                        sub_menu.Logo = film_data.Logo;
                        sub_menu.Playlist = "";
                        sub_menu.Resim = film_data.Resim;
                        deneme.Add(sub_menu);
                    }
                }

                 //*film0n
                if (film_data.Stream.Contains("film0n"))
                {
                    string xchannel_id = film_data.Stream.Replace("http://film0n/", "http://www.filmon.com/tv/channel/info/");
                    string xchannel_source = cek(xchannel_id);
                    // JSON-escaped slashes are undone first, so the first url following "high" is
                    // captured ready to use.
                    xchannel_source = xchannel_source.Replace("\\/", "/");
                    Match xchannel_url = Regex.Match(xchannel_source, "\"high\",\"url\":\"(.*?)\"");
                                    // Başlıyor..
                                    if (xchannel_url.Groups[1].Value.Contains("http:"))
                                    {
                                        Portallar sub_menu = new Portallar();
                                        sub_menu.Baslik = film_data.Baslik;
                                        sub_menu.Stream = xchannel_url.Groups[1].Value;
                                        sub_menu.Aciklama = film_data.Aciklama;
                                        sub_menu.Koruma = film_data.Koruma;
                                        sub_menu.Logo = film_data.Logo;
                                        sub_menu.Playlist = "";
                                        sub_menu.Resim = film_data.Resim;
                                        deneme.Add(sub_menu);
                                    }
                                // Film0N tamam  
                }

                // * vimeo
                if (film_data.Stream.Contains("vimeo.com"))
                {
                    stream_check = false;
                    // Links not already on player.vimeo.com are rewritten in place:
                    // "vimeo.com/12345" becomes "player.vimeo.com/video/12345". This changes
                    // film_data.Stream itself, so every block after this one tests the rewritten
                    // link.
                    if (!film_data.Stream.Contains("player.vimeo.com"))
                    {
                        film_data.Stream = film_data.Stream.Replace("vimeo.com", "player.vimeo.com/video");
                    }
                    string vimeo_link = cek(film_data.Stream);
                    // Only the text from "progressive": up to the first ] is searched, and each
                    // url is paired with the next quality value, which becomes the title.
                    Match outer_link = Regex.Match(vimeo_link, "\"progressive\":(.*?)\\]");
                    MatchCollection link_stream = Regex.Matches(outer_link.Groups[1].Value, "\"url\":\"([^\"]*)\".*?quality\":\"([^\"]*)\"");
                    foreach (Match item in link_stream)
                    {
                        if (item.Groups[1].Value.Contains("http"))
                        {
                            Portallar sub_menu = new Portallar();
                            sub_menu.Baslik = item.Groups[2].Value;
                            sub_menu.Stream = item.Groups[1].Value;
                            sub_menu.Aciklama = film_data.Aciklama;
                            sub_menu.Koruma = film_data.Koruma;
                            sub_menu.Logo = film_data.Logo;
                            sub_menu.Playlist = "";
                            sub_menu.Resim = film_data.Resim;
                            deneme.Add(sub_menu);
                        }
                    }
                }
                //*uptobox
                if (film_data.Stream.Contains("uptostream"))
                {
                    stream_check = false;
                    string uptostream_link = cek(film_data.Stream);
                    // Each source tag gives its src in group 1 and data-res in group 2. Only srcs
                    // containing uptostream are kept; "http:" is put in front and "/video.mp4"
                    // after, which forms a full URL only when src starts with "//".
                    MatchCollection stream = Regex.Matches(uptostream_link, "source src='(.*?)' type='video/mp4' data-res='(.*?)'");
                    foreach (Match item in stream)
                    {
                        if (item.Groups[1].Value.Contains("uptostream"))
                        {
                            Portallar sub_menu = new Portallar();
                            sub_menu.Baslik = item.Groups[2].Value;
                            sub_menu.Stream = "http:"+item.Groups[1].Value + "/video.mp4";
                            sub_menu.Aciklama = film_data.Aciklama;
                            sub_menu.Koruma = film_data.Koruma;
                            sub_menu.Logo = film_data.Logo;
                            sub_menu.Playlist = "";
                            sub_menu.Resim = film_data.Resim;
                            deneme.Add(sub_menu);
                        }
                    }
                }

                //*vvube
                if (film_data.Stream.Contains("vvube.com/embed"))
                {
                    stream_check = false;
                    string vvube_link = cek(film_data.Stream);
                    // Each mp4 source tag gives the src and its label, which becomes the title.
                    MatchCollection stream = Regex.Matches(vvube_link, "source src=\"([^\"]*)\" type=\"video/mp4\" label=\"(.*?)\"");
                    foreach (Match item in stream)
                    {
                        // Any src containing "//" is kept and "http:" is put in front, which suits
                        // protocol-relative values.
                        if (item.Groups[1].Value.Contains("//"))
                        {

                            Portallar sub_menu = new Portallar();
                            sub_menu.Baslik = item.Groups[2].Value;
                            sub_menu.Stream = "http:" + item.Groups[1].Value;
                            sub_menu.Aciklama = film_data.Aciklama;
                            sub_menu.Koruma = film_data.Koruma;
                            sub_menu.Logo = film_data.Logo;
                            sub_menu.Playlist = "";
                            sub_menu.Resim = film_data.Resim;
                            deneme.Add(sub_menu);
                        }
                    }
                }

                //*tune.pk
                if (film_data.Stream.Contains("tune.pk"))
                {
                    // The two replacements bring any link to https: "http" becomes "https", and
                    // "https" goes to "http" and back. Every other "http" in the text changes the
                    // same way.
                    string new_tune_url = film_data.Stream.Replace("https", "http");
                    new_tune_url = new_tune_url.Replace("http", "https");
                    // The embed_player.php?vid= form is mapped to the embed.tune.pk/play/ path
                    // with the same id.
                    new_tune_url = new_tune_url.Replace("https://tune.pk/player/embed_player.php?vid=", "https://embed.tune.pk/play/");
                    stream_check = false;
                    string source_tune = cek(new_tune_url);
                    // Captures the file URL and the raw label value up to the next comma, so a
                    // quoted label keeps its quotes in the title.
                    MatchCollection url_tune = Regex.Matches(source_tune, "\"file\":\"([^\"]*)\",\"bitrate\":.*?,\"label\":(.*?),");
                    foreach (Match match in url_tune)
                    {
                        if (match.Groups[1].Value.Contains("http"))
                        {
                            Portallar sub_menu = new Portallar();
                            sub_menu.Baslik = match.Groups[2].Value;
                            // JSON-escaped slashes are undone in the URL.
                            sub_menu.Stream = match.Groups[1].Value.Replace("\\/", "/");
                            sub_menu.Aciklama = film_data.Aciklama;
                            sub_menu.Koruma = film_data.Koruma;
                            sub_menu.Logo = film_data.Logo;
                            sub_menu.Playlist = "";
                            sub_menu.Resim = film_data.Resim;
                            deneme.Add(sub_menu);
                        }
                    }
                }
                //*stagevu
                if (film_data.Stream.Contains("stagevu.com"))
                {
                    stream_check = false;
                    string stagevu_link = cek(film_data.Stream);
                    // Reads the value attribute that follows a "src" name in the page.
                    Match url_stagevu = Regex.Match(stagevu_link, "\"src\" value=\"(.*?)\"");
                    if (url_stagevu.Groups[1].Value.Contains("http:"))
                    {
                        Portallar sub_menu = new Portallar();
                        sub_menu.Baslik = film_data.Baslik;
                        sub_menu.Stream = url_stagevu.Groups[1].Value;
                        sub_menu.Aciklama = film_data.Aciklama;
                        sub_menu.Koruma = film_data.Koruma;
                        sub_menu.Logo = film_data.Logo;
                        sub_menu.Playlist = "";
                        sub_menu.Resim = film_data.Resim;
                        deneme.Add(sub_menu);
                    }
                }
                //*divaxstage
                if (film_data.Stream.Contains("divxstage") | film_data.Stream.Contains("cloudtime"))
                {
                    stream_check = false;
                    // divxstage.to video
                    string divxstage_link = film_data.Stream.Replace("http://embed.divxstage.eu/embed.php?v=", "http://www.cloudtime.to/video/").Replace("http://www.divxstage.eu/video/", "http://www.cloudtime.to/video/").Replace("http://www.divxstage.to/video/", "http://www.cloudtime.to/video/");
                    string source_divaxstage = cek(divxstage_link);
                    Match url_divxstage = Regex.Match(source_divaxstage, "flashvars.file=\"(.*?)\";");
                    Match key_divxstage = Regex.Match(source_divaxstage, "flashvars.filekey=\"(.*?)\";");
                    // The page's file and filekey values are sent to the player API, whose reply
                    // is read as url= up to the next &.
                    string divxstage_player_api = "http://www.cloudtime.to/api/player.api.php?file=" + url_divxstage.Groups[1].Value + "&key=" + key_divxstage.Groups[1].Value;
                    string divxstage_player_source = cek(divxstage_player_api);
                    Match divxstage_stream = Regex.Match(divxstage_player_source, "url=(.*?)&");
                    // divxstage.to son
                    if (divxstage_stream.Groups[1].Value.Contains("http:"))
                    {
                        Portallar sub_menu = new Portallar();
                        sub_menu.Baslik = film_data.Baslik;
                        sub_menu.Stream = divxstage_stream.Groups[1].Value;
                        sub_menu.Aciklama = film_data.Aciklama;
                        sub_menu.Koruma = film_data.Koruma;
                        sub_menu.Logo = film_data.Logo;
                        sub_menu.Playlist = "";
                        sub_menu.Resim = film_data.Resim;
                        deneme.Add(sub_menu);
                    }
                }
                //*movshare
                if (film_data.Stream.Contains("embed.movshare"))
                {
                    stream_check = false;
                    string movshareurl = cek(film_data.Stream);
                    Match movfile = Regex.Match(movshareurl, "flashvars.file=\"(.*?)\";");
                    // Same two-step lookup as divxstage, but the key comes from var fkzd and the
                    // request goes to the movshare API.
                    Match movkey = Regex.Match(movshareurl, "var fkzd=\"(.*?)\";");
                    string movstreamurl = "http://www.movshare.net/api/player.api.php?file=" + movfile.Groups[1].Value + "&key=" + movkey.Groups[1].Value;
                    string movplayersource = cek(movstreamurl);
                    Match movstream = Regex.Match(movplayersource, "url=(.*?)&");
                    // movshare.net son
                    if (movstream.Groups[1].Value.Contains("http:"))
                    {
                        Portallar sub_menu = new Portallar();
                        sub_menu.Baslik = film_data.Baslik;
                        sub_menu.Stream = movstream.Groups[1].Value;
                        sub_menu.Aciklama = film_data.Aciklama;
                        sub_menu.Koruma = film_data.Koruma;
                        sub_menu.Logo = film_data.Logo;
                        sub_menu.Playlist = "";
                        sub_menu.Resim = film_data.Resim;
                        deneme.Add(sub_menu);
                    }
                }               
                //*novamov
                if (film_data.Stream.Contains("novamov.com"))
                {
                    stream_check = false;
                    string movshareurl = cek(film_data.Stream);
                    Match movfile = Regex.Match(movshareurl, "flashvars.file=\"(.*?)\";");
                    // Same two-step lookup, with filekey as the key and the novamov API; the mov
                    // names are local to this block.
                    Match movkey = Regex.Match(movshareurl, "flashvars.filekey=\"(.*?)\";");
                    string movstreamurl = "http://www.novamov.com/api/player.api.php?file=" + movfile.Groups[1].Value + "&key=" + movkey.Groups[1].Value;
                    string movplayersource = cek(movstreamurl);
                    Match movstream = Regex.Match(movplayersource, "url=(.*?)&");
                    if (movstream.Groups[1].Value.Contains("http:"))
                    {
                        Portallar sub_menu = new Portallar();
                        sub_menu.Baslik = film_data.Baslik;
                        sub_menu.Stream = movstream.Groups[1].Value;
                        sub_menu.Aciklama = film_data.Aciklama;
                        sub_menu.Koruma = film_data.Koruma;
                        sub_menu.Logo = film_data.Logo;
                        sub_menu.Playlist = "";
                        sub_menu.Resim = film_data.Resim;
                        deneme.Add(sub_menu);
                    }
                }
              
                //*nowvideo
                if (film_data.Stream.Contains("nowvideo"))
                {
                    stream_check = false;
                    string movshareurl = cek(film_data.Stream);
                    Match movfile = Regex.Match(movshareurl, "flashvars.file=\"(.*?)\";");
                    // Same lookup as movshare, with var fkzd as the key, against the nowvideo.sx
                    // API.
                    Match movkey = Regex.Match(movshareurl, "var fkzd=\"(.*?)\";");
                    string movstreamurl = "http://www.nowvideo.sx/api/player.api.php?file=" + movfile.Groups[1].Value + "&key=" + movkey.Groups[1].Value;
                    string movplayersource = cek(movstreamurl);
                    Match movstream = Regex.Match(movplayersource, "url=(.*?)&");
                    // nowvideo son
                    if (movstream.Groups[1].Value.Contains("http:"))
                    {
                        Portallar sub_menu = new Portallar();
                        sub_menu.Baslik = film_data.Baslik;
                        sub_menu.Stream = movstream.Groups[1].Value;
                        sub_menu.Aciklama = film_data.Aciklama;
                        sub_menu.Koruma = film_data.Koruma;
                        sub_menu.Logo = film_data.Logo;
                        sub_menu.Playlist = "";
                        sub_menu.Resim = film_data.Resim;
                        deneme.Add(sub_menu);
                    }
                }
               
                //*videoraj                
                if (film_data.Stream.Contains("videoraj"))
                {
                    stream_check = false;
                    // Short /v/ links are mapped to the embed page.
                    string raj_link = film_data.Stream.Replace("http://www.videoraj.to/v/", "http://www.videoraj.to/embed.php?id=");
                    string source = cek(raj_link);
                    Match file = Regex.Match(source, "file:\"(.*?)\",");
                    Match key = Regex.Match(source, "key: \"(.*?)\",");
                    Match domain = Regex.Match(source, "domain: \"(.*?)\",");
                    // The domain value read from the page starts the API link, so it must include
                    // a scheme; a relative value makes new Uri in cek throw UriFormatException.
                    string api_link = domain.Groups[1].Value + "/api/player.api.php?user=undefined&pass=undefined&file=" + file.Groups[1].Value + "&key=" + key.Groups[1].Value;
                    string apisource = cek(api_link);
                    Match url = Regex.Match(apisource, "url=(.*?)&");
                    // The url value is percent-decoded before the "http:" test, so an encoded
                    // value like "http%3A%2F%2F..." is accepted.
                    string stream = Uri.UnescapeDataString(url.Groups[1].Value);
                    if (stream.Contains("http:"))
                    {
                        Portallar sub_menu = new Portallar();
                        sub_menu.Baslik = film_data.Baslik;
                        sub_menu.Stream = stream;
                        sub_menu.Aciklama = film_data.Aciklama;
                        sub_menu.Koruma = film_data.Koruma;
                        sub_menu.Logo = film_data.Logo;
                        sub_menu.Playlist = "";
                        sub_menu.Resim = film_data.Resim;
                        deneme.Add(sub_menu);
                    }
                }
                //* cloudy
                if (film_data.Stream.Contains("cloudy.ec"))
                {
                    stream_check = false;
                    string source = cek(film_data.Stream);
                    Match file = Regex.Match(source, "file:\"(.*?)\",");
                    Match key = Regex.Match(source, "key: \"(.*?)\",");

                    // Same flow as videoraj, but with a fixed API host and pass=undefined in place
                    // of user and pass.
                    string api_link = "http://www.cloudy.ec/api/player.api.php?file=" + file.Groups[1].Value + "&pass=undefined&key=" + key.Groups[1].Value;

                    string apisource = cek(api_link);
                    Match url = Regex.Match(apisource, "url=(.*?)&");
                    string stream = Uri.UnescapeDataString(url.Groups[1].Value);
                    if (stream.Contains("http:"))
                    {

                        Portallar sub_menu = new Portallar();
                        sub_menu.Baslik = film_data.Baslik;
                        sub_menu.Stream = stream;
                        sub_menu.Aciklama = film_data.Aciklama;
                        sub_menu.Koruma = film_data.Koruma;
                        sub_menu.Logo = film_data.Logo;
                        sub_menu.Playlist = "";
                        sub_menu.Resim = film_data.Resim;
                        deneme.Add(sub_menu);
                    }
                }
                 //* google+
                if (film_data.Stream.Contains("plus.google.com"))
                {
                    stream_check = false;
                    string oid = "";
                    string pid = "";
                    if (!film_data.Stream.Contains("oid="))
                    {
                        string[] parts = film_data.Stream.Split('/');
                        pid = parts[7];
                        oid = parts[4];
                    }
                    else
                    {
                        // When the link has oid=, the digits after oid= and pid= are used; a
                        // missing one leaves an empty string in the feed URL.
                        Match matchoid = Regex.Match(film_data.Stream, "oid=([0-9]+)");
                        Match matchpid = Regex.Match(film_data.Stream, "pid=([0-9]+)");
                        oid = matchoid.Groups[1].Value;
                        pid = matchpid.Groups[1].Value;
                    }
                    string glink = "http://picasaweb.google.com/data/feed/tiny/user/" + oid + "/photoid/" + pid + "?alt=jsonm";
                    string sonuc = cek(glink);
                    MatchCollection matches = Regex.Matches(sonuc, "\"https://redirector(.*?)\"");
                    foreach (Match match in matches)
                        {
                        if (match.Groups[1].Value.Contains("videoplayback"))
                        {
                        string sub_link = match.Groups[1].Value.Replace("\\u003d", "=").Replace("\\u0026", "&").Replace("\"","");
                            // The checks run in order and each match overwrites the label, so a
                            // link containing both "=22" and "=18" ends up titled 320p.
                            if(sub_link.Contains("=37")) { gogle_plus_qual = "1080p"; }
                            if(sub_link.Contains("=22")) { gogle_plus_qual = "720p"; }
                            if(sub_link.Contains("=35")) { gogle_plus_qual = "480p"; }
                            if(sub_link.Contains("=34")) { gogle_plus_qual = "360p"; }
                            if(sub_link.Contains("=36")) { gogle_plus_qual = "180p"; }
                            if(sub_link.Contains("=18")) { gogle_plus_qual = "320p"; }


                            Portallar sub_menu = new Portallar();
                            sub_menu.Baslik = gogle_plus_qual;
                           
                            // The redirector prefix left out by the pattern is put back in front.
                            sub_menu.Stream = "https://redirector"+sub_link;
                            sub_menu.Aciklama = film_data.Aciklama;
                            sub_menu.Koruma = film_data.Koruma;
                            sub_menu.Logo = film_data.Logo;
                            sub_menu.Playlist = "";
                            sub_menu.Resim = film_data.Resim;
                            deneme.Add(sub_menu);
                        }
                    }
                }
                 //*picasaweb
                if (film_data.Stream.Contains("picasaweb"))
                {
                    stream_check = false;
                    string sonuc = cek(film_data.Stream);
                    // The item id is the text after # in a link of the form
                    // picasaweb.google.com/user/album?authkey=...#id. It is inserted into the next
                    // pattern as regex text, and only the content section for that shared_group,
                    // up to description, is searched.
                    Match match_id = Regex.Match(film_data.Stream, "picasaweb.google.com/.+?/.+?authkey=.+?#(.+)");
                    string id = match_id.Groups[1].Value;
                    Match url1 = Regex.Match(sonuc, "streamIds.*?shared_group_" + id + ".*?content(.*?)description");
                    string ilk = url1.Groups[1].Value;
                    MatchCollection matches = Regex.Matches(ilk, "\"(https.*?)\"");
                    foreach (Match match in matches)
                    {
                        // Only quoted https URLs containing "=m" are used, and the =m suffix sets
                        // the title by the same overwrite-in-order checks as the google+ block;
                        // here =m18 gives 360p.
                        if (match.Groups[1].Value.Contains("=m"))
                        {
                            string sub_link = match.Groups[1].Value;
                            if (sub_link.Contains("=m37")) { gogle_plus_qual = "1080p"; }
                            if (sub_link.Contains("=m22")) { gogle_plus_qual = "720p"; }
                            if (sub_link.Contains("=m35")) { gogle_plus_qual = "480p"; }
                            if (sub_link.Contains("=m34")) { gogle_plus_qual = "360p"; }
                            if (sub_link.Contains("=m36")) { gogle_plus_qual = "180p"; }
                            if (sub_link.Contains("=m18")) { gogle_plus_qual = "360p"; }


                            Portallar sub_menu = new Portallar();
                            sub_menu.Baslik = gogle_plus_qual;
                            sub_menu.Stream = sub_link;
                            sub_menu.Aciklama = film_data.Aciklama;
                            sub_menu.Koruma = film_data.Koruma;
                            sub_menu.Logo = film_data.Logo;
                            sub_menu.Playlist = "";
                            sub_menu.Resim = film_data.Resim;
                            deneme.Add(sub_menu);
                        }
                    }
                }
                //*imdb
                if (film_data.Stream.Contains("imdb"))
                {
                    stream_check = false;
                    // The id is whatever lies between "video/imdb" and the next "imdb". The three
                    // embed URLs differ only in format, and all three are fetched, so any failing
                    // request throws out of coz.
                    Match imdb_id = Regex.Match(film_data.Stream, "video/imdb(.*?)imdb");
                    string sd = "http://www.imdb.com/video/imdb" + imdb_id.Groups[1].Value + "imdb/embed?autoplay=false&format=SD";
                    string hd404 = "http://www.imdb.com/video/imdb" + imdb_id.Groups[1].Value + "imdb/embed?autoplay=false&format=480p";
                    string hd7201 = "http://www.imdb.com/video/imdb" + imdb_id.Groups[1].Value + "imdb/embed?autoplay=false&format=720p";
                    string sonuc_SD = cek(sd);
                    string sonuc_480 = cek(hd404);
                    string sonuc_720 = cek(hd7201);
                    Match match_SD = Regex.Match(sonuc_SD, "\"videoUrl\":\"(.*?)\"");
                    // match_720 is read from the 480p page and match_404 from the 720p page; the
                    // assignments below give each entry the match from the page for its own label.
                    Match match_720 = Regex.Match(sonuc_480, "\"videoUrl\":\"(.*?)\"");
                    Match match_404 = Regex.Match(sonuc_720, "\"videoUrl\":\"(.*?)\"");
                    // All three entries are added even when a videoUrl match fails, in which case
                    // that entry's Stream is an empty string.
                    Portallar sub_menu_SD = new Portallar();
                    Portallar sub_menu_480 = new Portallar();
                    Portallar sub_menu_720 = new Portallar();
                    sub_menu_SD.Baslik = "SD";
                    sub_menu_480.Baslik = "480p";
                    sub_menu_720.Baslik = "720p";
                    sub_menu_SD.Stream = match_SD.Groups[1].Value;
                    sub_menu_480.Stream = match_720.Groups[1].Value;
                    sub_menu_720.Stream = match_404.Groups[1].Value;
                    sub_menu_SD.Aciklama = sub_menu_480.Aciklama = sub_menu_720.Aciklama = film_data.Aciklama;
                    sub_menu_SD.Koruma = sub_menu_480.Koruma = sub_menu_720.Koruma = film_data.Koruma;
                    sub_menu_SD.Logo = sub_menu_480.Logo = sub_menu_720.Logo = film_data.Logo;
                    sub_menu_SD.Playlist = sub_menu_480.Playlist = sub_menu_720.Playlist = "";
                    sub_menu_SD.Resim = sub_menu_480.Resim = sub_menu_720.Resim = film_data.Resim;
                    deneme.Add(sub_menu_SD);
                    deneme.Add(sub_menu_480);
                    deneme.Add(sub_menu_720);

                }

                //* watchcinema.ru
                if (film_data.Stream.Contains("watchcinema"))
                {
                    stream_check = false;
                    string link = cek(film_data.Stream);
                    Match url = Regex.Match(link, "<iframe src=\"(.*?)\"");
                    // Takes the first iframe src, decodes &amp; and maps the vkontakte.ru and
                    // watchcinema.ru hosts to vk.com, so those links reach the vk.com block in the
                    // nested parse.
                    string turl = url.Groups[1].Value.Replace("&amp;", "&").Replace("vkontakte.ru", "vk.com").Replace("watchcinema.ru", "vk.com");
                    // Only vk.com, rutube.ru and youtube.com links are resolved further; any other
                    // src containing "http:" is listed as is.
                    if ((turl.Contains("vk.com") | turl.Contains("rutube.ru")) | turl.Contains("youtube.com"))
                    {
                        Portallar sub_menu = new Portallar();
                        sub_menu.Baslik = film_data.Baslik;
                        sub_menu.Stream = turl;
                        sub_menu.Aciklama = film_data.Aciklama;
                        sub_menu.Koruma = film_data.Koruma;
                        sub_menu.Logo = film_data.Logo;
                        sub_menu.Playlist = "";
                        sub_menu.Resim = film_data.Resim;
                        // A new parser resolves the iframe link through its own blocks, and its
                        // list replaces this.deneme. Entries that earlier blocks of this call had
                        // added to the old list are not in the returned result, while later blocks
                        // of this call add to the nested list.
                        parser nparser = new parser();
                        this.deneme = nparser.coz(sub_menu);
                    }
                    else if (turl.Contains("http:"))
                    {
                        Portallar sub_menu = new Portallar();
                        sub_menu.Baslik = film_data.Baslik;
                        sub_menu.Stream = turl;
                        sub_menu.Aciklama = film_data.Aciklama;
                        sub_menu.Koruma = film_data.Koruma;
                        sub_menu.Logo = film_data.Logo;
                        sub_menu.Playlist = "";
                        sub_menu.Resim = film_data.Resim;
                        deneme.Add(sub_menu);
                    }
                }

                //*docs.google

                if (film_data.Stream.Contains("docs.google"))
                {
                    stream_check = false;
                    string docs_source = cek(film_data.Stream);
                    // The fmt_stream_map value is a comma list of itag|url items; a missing key
                    // gives one empty item, which gets no title and is skipped.
                    Match docs_streams = Regex.Match(docs_source, "\"fmt_stream_map\",\"(.*?)\"");
                    string[] source_streams = docs_streams.Groups[1].Value.Split(',');
                    foreach (string stream in source_streams)
                    {
                        Portallar sub_menu = new Portallar();
                        string nstream = stream;
                        nstream = Regex.Unescape(stream);
                        if (nstream.Contains("37|"))
                        {
                            sub_menu.Baslik = "1080p";
                            sub_menu.Stream = nstream.Replace("37|", "").Replace("\\", "").Replace("\"","");
                        }
                        if (nstream.Contains("22|"))
                        {
                            sub_menu.Baslik = "720p";
                            sub_menu.Stream = nstream.Replace("22|", "").Replace("\\", "").Replace("\"", "");
                        }
                        if (nstream.Contains("35|"))
                        {
                            sub_menu.Baslik = "480p";
                            sub_menu.Stream = nstream.Replace("35|", "").Replace("\\", "").Replace("\"", "");
                        }
                        if (nstream.Contains("34|"))
                        {
                            sub_menu.Baslik = "360p";
                            sub_menu.Stream = nstream.Replace("34|", "").Replace("\\", "").Replace("\"", "");
                        }

                        if (nstream.Contains("18|"))
                        {
                            sub_menu.Baslik = "240p";
                            sub_menu.Stream = nstream.Replace("18|", "").Replace("\\", "").Replace("\"", "");
                        }
                        if (nstream.Contains("59|"))
                        {
                            sub_menu.Baslik = "180p";
                            sub_menu.Stream = nstream.Replace("59|", "").Replace("\\", "").Replace("\"", "");
                        }
                        // Items with no known itag leave Baslik null and are dropped.
                        if (sub_menu.Baslik != null)
                        {
                            sub_menu.Aciklama = film_data.Aciklama;
                            sub_menu.Koruma = film_data.Koruma;
                            sub_menu.Logo = film_data.Logo;
                            sub_menu.Playlist = "";
                            sub_menu.Resim = film_data.Resim;
                            deneme.Add(sub_menu);
                        }
                    }
                }

                 //*rutube
                if (film_data.Stream.Contains("rutube"))
                {
                    stream_check = false;
                    string rutube_link = cek(film_data.Stream);
                    // Removing &quot; first lets the m3u8 value be read straight up to the next
                    // "}".
                    rutube_link = rutube_link.Replace("&quot;", "");
                    // "&quot;" is removed first, so the m3u8 value can be read up to the next "}".
                    Match match= Regex.Match(rutube_link, "m3u8:(.*?)}");
                    if (match.Groups[1].Value.Contains("http:"))
                    {
                        Portallar sub_menu = new Portallar();
                        sub_menu.Baslik = film_data.Baslik;
                        // &amp; in the captured URL is decoded after the "http:" test.
                        sub_menu.Stream = match.Groups[1].Value.Replace("&amp;", "&");
                        sub_menu.Aciklama = film_data.Aciklama;
                        sub_menu.Koruma = film_data.Koruma;
                        sub_menu.Logo = film_data.Logo;
                        sub_menu.Playlist = "";
                        sub_menu.Resim = film_data.Resim;
                        deneme.Add(sub_menu);
                    }
                }

                 //*myVideo.Az
                if (film_data.Stream.Contains("embed.myvideo.az"))
                {
                    stream_check = false;
                    string web = cek( film_data.Stream);
                    // The quoted 'file' value from the embed page is requested directly below.
                    Match video = Regex.Match(web, "'file': '(.*?)'");
                    
                    // Auto-redirect is turned off so the Location header can be read. A response
                    // without a Location header gives no entry.
                    HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(video.Groups[1].Value);
                    req.AllowAutoRedirect = false;
                    // GetResponse throws a WebException for error status codes, which leaves coz
                    // uncaught.
                    HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
                    string location = resp.Headers["Location"];
                    if (location != null && location.Contains("http:"))
                        {
                        Portallar sub_menu = new Portallar();
                        sub_menu.Baslik = film_data.Baslik;
                        sub_menu.Stream = location;
                        sub_menu.Aciklama = film_data.Aciklama;
                        sub_menu.Koruma = film_data.Koruma;
                        sub_menu.Logo = film_data.Logo;
                        sub_menu.Playlist = "";
                        sub_menu.Resim = film_data.Resim;
                        deneme.Add(sub_menu);
                    }
                }

                // veterok.tv
                if (film_data.Stream.Contains("veterok.tv"))
                {
                    stream_check = false;
                    string web = cek( film_data.Stream);
                    // Takes the first quoted value after "<script>files" and an equals sign.
                    Match video = Regex.Match(web, "<script>files.*?=\"(.*?)\"");

                    if (video.Groups[1].Value.Contains("http:"))
                    {
                        Portallar sub_menu = new Portallar();
                        sub_menu.Baslik = film_data.Baslik;
                        sub_menu.Stream = video.Groups[1].Value;
                        sub_menu.Aciklama = film_data.Aciklama;
                        sub_menu.Koruma = film_data.Koruma;
                        sub_menu.Logo = film_data.Logo;
                        sub_menu.Playlist = "";
                        sub_menu.Resim = film_data.Resim;
                        deneme.Add(sub_menu);
                    }
                }


                 // mail ru
                if (film_data.Stream.Contains("mail.ru"))
                {
                    stream_check = false;
                    string mail_ru = film_data.Stream.Replace(".html", "");
                    string[] mru = mail_ru.Split('/');
                    mail_ru = "http://m.my.mail.ru/mail/" + mru[6] + "/video/" + mru[7] + "/" + mru[8] + ".html";
                    string source = cek(mail_ru);

                    Match match = Regex.Match(source, "data-src=\"(.*?)\"");
                    // data-src is HTML-encoded, so "&amp;" is turned back into "&".
                    string mail_link = match.Groups[1].Value.Replace("&amp;", "&");
                    if (mail_link.Contains("http:"))
                    {
                        Portallar sub_menu = new Portallar();
                        sub_menu.Baslik = film_data.Baslik;
                        sub_menu.Stream = mail_link;
                        sub_menu.Aciklama = film_data.Aciklama;
                        sub_menu.Koruma = film_data.Koruma;
                        sub_menu.Logo = film_data.Logo;
                        sub_menu.Playlist = "";
                        sub_menu.Resim = film_data.Resim;
                        deneme.Add(sub_menu);
                    }
                }
      
                // Runs when no handling block cleared stream_check, or only blocks that leave it
                // set ran; the input is copied as is, with Playlist emptied.
                if (stream_check)
                {
                    Portallar sub_menu = new Portallar();
                    sub_menu.Baslik = film_data.Baslik;
                    sub_menu.Stream = film_data.Stream;
                    sub_menu.Aciklama = film_data.Aciklama;
                    sub_menu.Koruma = film_data.Koruma;
                    sub_menu.Logo = film_data.Logo;
                    sub_menu.Playlist = "";
                    sub_menu.Resim = film_data.Resim;
                    deneme.Add(sub_menu);
                }
                // parser_list and deneme now name the same list, and later calls on this instance
                // keep appending to it.
                parser_list = deneme;
            }
            // For an empty Stream this returns whatever parser_list already held, which is null on
            // a new instance.
            return parser_list;
        }
        /// <summary>
        /// Downloads a URL as a string, sending a browser-style User-Agent header. A malformed or
        /// relative url makes new Uri throw UriFormatException, and a failed request makes
        /// DownloadString throw WebException; neither is caught here.
        /// </summary>
        public string cek(string url)
        {
            string source;
            WebClient web = new WebClient();
            web.Headers["User-Agent"] = "Mozilla/5.0 (Windows NT 6.1; WOW64; rv:33.0) Gecko/20100101 Firefox/33.0";
            source = web.DownloadString(new Uri(url));
            return source;
        }


    }
   
}
