/*
 * Holds one image record: an id, a name and link, a nullable icerikId and Siralama, a TabloKodu
 * string and a non-null long IcerikKod.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;

namespace LorviVik.Models
{
    public class ResimSet
    {
        public int ResimId { get; set; }
        public Nullable<int> icerikId { get; set; }
        public string ResimAd { get; set; }
        public string ResimLink { get; set; }
        public string TabloKodu { get; set; }
        public long IcerikKod { get; set; }
        public Nullable<int> Siralama { get; set; }
    }
}
