/*
 * XML data model for a channel list: Items maps the root "items" element and holds one Channel per
 * "channel" child, and each Channel maps its named child elements to string properties that an
 * XmlSerializer fills or writes.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using System.Collections.Generic;
using Android.Net;
using Android.Views;
using System.Xml.Serialization;

namespace nordaBex {
    [XmlRootAttribute("items")]
    public  class Items {
		/// <summary>
		/// The list is created up front, so an "items" document with no channel elements leaves an
		/// empty list, not null.
		/// </summary>
		public Items(){
				channel = new List<Channel>();
		}

        [XmlElementAttribute("channel")]
        public List<Channel> channel {get;set;}
    }

    public  class Channel {

        private string titleField;

        [XmlElementAttribute("title")]
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }

        [XmlElementAttribute("logo_30x30")]
        public string logo_30x30
        {get; set;}

        [XmlElementAttribute("description")]
        public string description
        {get; set;}

        [XmlElementAttribute("playlist_url")]
        public string playlist_url{get; set;}

        [XmlElementAttribute("stream_url")]
        public string stream_url {get; set;}

        /// <summary>
        /// The "protected" element is stored in Koruma as raw text; nothing here parses it.
        /// </summary>
        [XmlElementAttribute("protected")]
        public string Koruma {get; set;}

        [XmlElementAttribute("search_on")]
        public string search_on {get; set;}
    }

}
