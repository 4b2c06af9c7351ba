/*
 * Plain data holder with an id, a nullable DilTurId and the strings Baslik, Tanim and Keyword.
 */
namespace LorviVik.Models
{
    using System;

    public class SeoSet
    {
        public int SeoId { get; set; }
        public Nullable<int> DilTurId { get; set; }
        public string Baslik { get; set; }
        public string Tanim { get; set; }
        public string Keyword { get; set; }
    }
}
