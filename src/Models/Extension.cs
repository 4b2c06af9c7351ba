using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;

namespace LorviVik.Models
{
    public static class Extension
    {
        /// <summary>
        /// The extensions, in lower case, that a picture upload may have.
        /// </summary>
        public static readonly string[] ResimUzantilari = { ".jpg", ".jpeg", ".png", ".gif", ".tiff" };

        /// <summary>
        /// "Yeni Ürün" gives "yeni-urun": Turkish letters folded to ASCII, anything else between
        /// letters and digits becomes one hyphen.
        /// </summary>
        public static string UrlSeo(this string text)
        {
            string from = "çğıöşüÇĞİÖŞÜ", to = "cgiosuCGIOSU";
            for (int i = 0; i < from.Length; i++)
            {
                text = text.Replace(from[i], to[i]);
            }
            string s = Regex.Replace(text.ToLowerInvariant(), "[^a-z0-9]+", "-");
            return s.Trim('-');
        }

        public static long UnixTime()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// A new numeric code: the time in ticks, so later codes are larger.
        /// </summary>
        public static long UrunKodUret()
        {
            return DateTime.UtcNow.Ticks;
        }

        public static void FileDelete(string fileName, string folder)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            string path = HostingEnvironment.MapPath(folder + fileName);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }

    /// <summary>
    /// Checks an upload's extension and size; no upload is valid.
    /// </summary>
    public class FileAttribute : ValidationAttribute
    {
        public string[] AllowedFileExtensions { get; set; }
        public int MaxContentLength { get; set; }

        public override bool IsValid(object value)
        {
            var file = value as HttpPostedFileBase;
            return file == null
                || (AllowedFileExtensions.Contains(Path.GetExtension(file.FileName)) && file.ContentLength <= MaxContentLength);
        }
    }
}
