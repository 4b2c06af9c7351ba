/*
 * Holds one UrunKodu string, with no key or mapping of its own.
 */
namespace LorviVik.Models
{
    public class UrunSiralama{
        public string UrunKodu { get; set; }
    }
}
