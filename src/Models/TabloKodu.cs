/*
 * Holds an id, a code string and that code's description.
 */
namespace LorviVik.Models
{
    public class TabloKodu
    {
        public int TabloKoduId { get; set; }
        /// <summary>
        /// The suffix is needed because a C# member cannot share its enclosing type's name.
        /// </summary>
        public string TabloKodu1 { get; set; }
        public string TabloKoduAciklamasi { get; set; }
    }
}
