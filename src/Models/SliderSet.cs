/*
 * Holds one slider entry: an image path, title and summary strings for several suffixes, a link,
 * and a publish flag. It also holds an uploaded file checked by FileAttribute.
 */
using System.Web;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;

namespace LorviVik.Models
{
    public class SliderSet
    {
        public int SliderId { get; set; }
        public string SliderResim { get; set; }
        public string SliderBaslik { get; set; }
        public string SliderBasliken { get; set; }
        public string SliderBaslikar { get; set; }
        public string SliderBaslikru { get; set; }
        public string SliderOzettr { get; set; }
        public string SliderOzeten { get; set; }
        public string SliderOzetar { get; set; }
        public string SliderOzetru { get; set; }
        public string SliderLink { get; set; }
        public bool YayinDurumu { get; set; }
        /// <summary>
        /// The extension list has upper and lower case forms of the extensions. The size cap works
        /// out to 1024 × 1024 × 16 = 16,777,216 bytes.
        /// </summary>
        [Display(Name = "ResimYükle")]
        [FileAttribute(AllowedFileExtensions = new string[] { ".jpg", ".JPG", ".JPEG", ".GIF", ".PNG", ".TIFF", ".gif", ".tiff", ".png" }, MaxContentLength = (1024 * 1024) * 16, ErrorMessage = "Geçersiz Dosya")]
        public HttpPostedFileBase File { get; set; }
    }
}
