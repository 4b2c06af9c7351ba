/*
 * Holds a category record: names in several suffixed variants, an image, a publish flag, and an
 * optional GenelKategoriId and Siralama. Each instance also owns a collection of UrunSet items.
 */
namespace LorviVik.Models
{
    using System;
    using System.Collections.Generic;

    public class UrunKategoriSet
    {
        public UrunKategoriSet()
        {
            // The collection starts as an empty HashSet, so items can be added without a null
            // check. A HashSet drops duplicates by equality.
            this.UrunSet = new HashSet<UrunSet>();
        }
        
        public int KategoriId { get; set; }
        public Nullable<int> GenelKategoriId { get; set; }
        public string KategoriAd { get; set; }
        public string KategoriAd_en { get; set; }
        public string KategoriAd_ar { get; set; }
        public string KategoriAd_fr { get; set; }
        public string KategoriResim { get; set; }
        public bool YayinDurumu { get; set; }
        public Nullable<int> Siralama { get; set; }
    
        public virtual ICollection<UrunSet> UrunSet { get; set; }
    }
}
