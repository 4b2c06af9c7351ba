/*
 * Describes a product record: its code, titles and summaries in _tr, _en, _ar and _fr columns,
 * dates, YayinDurum and Onecikan flags, ordering, and a link to its UrunKategoriSet.
 */
namespace LorviVik.Models
{
    public class UrunSet
    {
        public int IcerikId { get; set; }
        public int? KategoriId { get; set; }
        public long IcerikKod { get; set; }
        public string IcerikBaslik_tr { get; set; }
        public string IcerikOzet_tr { get; set; }
        public string IcerikBaslik_en { get; set; }
        public string IcerikOzet_en { get; set; }
        public string IcerikBaslik_ar { get; set; }
        public string IcerikOzet_ar { get; set; }
        public string IcerikBaslik_fr { get; set; }
        public string IcerikOzet_fr { get; set; }
        public System.DateTime? EklemeTarih { get; set; }
        public System.DateTime? IcerikTarih { get; set; }
        public bool YayinDurum { get; set; }
        public bool Onecikan { get; set; }
        public string TabloKodu { get; set; }
        public string MetaTagi { get; set; }
        public int? GenelKategoriId { get; set; }
        public int? Siralama { get; set; }

        /// <summary>
        /// Virtual, so Entity Framework can lazy-load the category when this class is part of a
        /// mapped model.
        /// </summary>
        public virtual UrunKategoriSet UrunKategoriSet { get; set; }
    }
}
