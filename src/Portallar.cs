/*
 * Plain data row for one list entry, filled from JSON or mapped from XML channels; the static
 * members hold state shared across the process.
 */
namespace nordaBex
{
    internal class Portallar
    {
        public string Baslik { get; set; }
        public string Logo { get; set; }
        public string Playlist { get; set; }
        public string Stream { get; set; }
        public string Aciklama { get; set; }
        public string Resim { get; set; }
        public string Koruma { get; set; }
        public string search_on { get; set; }
        public static string aa { get; set; }
        /// <summary>
        /// Set once the version check has run, so later list screens skip it.
        /// </summary>
        public static bool ver_check { get; set; }
    }
}
