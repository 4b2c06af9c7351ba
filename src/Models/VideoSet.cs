/*
 * A video row: link and embed code, names in VideoAd, VideoAden, VideoAdru and VideoAdar, and
 * YayinDurumu, Popularite and YeniVideoDurum flags.
 */
namespace LorviVik.Models
{
    public class VideoSet
    {
        /// <summary>
        /// VideoId is the key through the VideoSet-to-VideoId naming rule in LorviVikEntities.
        /// </summary>
        public int VideoId { get; set; }
        public int? icerikId { get; set; }
        public long IcerikKod { get; set; }
        public string TabloKodu { get; set; }
        public long VideoKodu { get; set; }
        public string VideoAd { get; set; }
        public string VideoAden { get; set; }
        public string VideoAdru { get; set; }
        public string VideoAdar { get; set; }
        public string VideoLink { get; set; }
        public string VideoEmbedKod { get; set; }
        public bool YayinDurumu { get; set; }
        public bool Popularite { get; set; }
        public bool YeniVideoDurum { get; set; }
        public System.DateTime? EklemeTarihi { get; set; }
    }
}
