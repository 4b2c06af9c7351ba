/*
 * Drives the admin area through a signed-in Site client and checks each effect twice: in the
 * rendered pages, and directly in the database through Sql. Each test creates its own rows and
 * puts a fresh GUID in titles, so leftovers from earlier runs cannot match. Edits start from the
 * form the page itself renders, so untouched fields post back unchanged. Deletes go through the
 * page's anti-forgery form. Tests for single-record screens empty their table first, because the
 * refusal they check depends on exactly one row already existing.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Xunit;
using static LorviVik.Tests.Site;

namespace LorviVik.Tests
{
    public class AdminTests
    {
        /// <summary>
        /// One signed-in client per test instance; xUnit builds a new instance for every test, so
        /// each test runs with its own session cookie.
        /// </summary>
        private readonly Site site = new Site(signedIn: true);

        /// <summary>
        /// Each row pairs a TabloKodu value with the list page it returns to and the
        /// BilgiKategoriId the add is expected to store; for example, "Hz" goes to the Hizmetler
        /// list with category 2.
        /// </summary>
        [Theory]
        [InlineData("Ha", "Haberler", 1)]
        [InlineData("Hz", "Hizmetler", 2)]
        [InlineData("Bb", "Bilgi", 3)]
        [InlineData("Ss", "SSS", 4)]
        public void ContentIsAddedEditedAndDeletedInItsList(string kod, string liste, int bilgiKategori)
        {
            string baslik = "Icerik " + Guid.NewGuid().ToString("N");
            Assert.Equal("/Yonetim/Icerik/" + liste, Location(site.Post("/Yonetim/Icerik/IcerikEkle", "TabloKodu", kod, "IcerikBaslik", baslik)));
            Assert.Contains(baslik, site.Text("/Yonetim/Icerik/" + liste));
            // Finds the new row only if the add also set a positive Siralama and an EklemeTarih;
            // otherwise row[0] is empty and the later URLs fail. The columns come back
            // tab-separated as IcerikId and then IcerikKod.
            string[] row = Sql($"SELECT IcerikId, IcerikKod FROM BilgiSet WHERE IcerikBaslik = '{baslik}' AND BilgiKategoriId = {bilgiKategori} AND Siralama > 0 AND EklemeTarih IS NOT NULL").Split('\t');

            // Starts from the values the edit page renders, so only the title changes in the post.
            var form = site.Form("/Yonetim/Icerik/IcerikDuzenle?hbrid=" + row[0]);
            form["IcerikBaslik"] = baslik + " yeni";
            Assert.Equal("/Yonetim/Icerik/" + liste, Location(site.Post("/Yonetim/Icerik/IcerikDuzenle?hbrid=" + row[0], form)));
            // A plain GET to the delete URL must be answered with 404, so deletion is reachable
            // only through the posted form.
            Assert.Equal(HttpStatusCode.NotFound, site.Get("/Yonetim/Icerik/IcerikSil?hbrid=" + row[0]).StatusCode);
            Assert.Contains(baslik + " yeni", site.Text("/Yonetim/Icerik/" + liste));
            // The edit must keep the IcerikKod given at creation and the original TabloKodu,
            // although only the title was changed.
            Assert.Equal(row[1] + "\t" + kod, Sql("SELECT IcerikKod, TabloKodu FROM BilgiSet WHERE IcerikId = " + row[0]));

            Assert.Equal("/Yonetim/Icerik/" + liste, Location(site.Delete("/Yonetim/Icerik/" + liste, "/Yonetim/Icerik/IcerikSil?hbrid=" + row[0])));
            Assert.DoesNotContain(baslik, site.Text("/Yonetim/Icerik/" + liste));
        }

        [Fact]
        public void CategoryIsEditedAndKeptWhileContentUsesIt()
        {
            string ad = "Kategori " + Guid.NewGuid().ToString("N");
            Assert.Equal("/Yonetim/Icerik/Kategori", Location(site.Post("/Yonetim/Icerik/KategoriEkle", "KategoriAd", ad)));
            string id = Sql($"SELECT KategoriId FROM KategoriSet WHERE KategoriAd = '{ad}'");
            var form = site.Form("/Yonetim/Icerik/KategoriDuzenle?hbrid=" + id);
            form["KategoriAd"] = ad + " yeni";
            // The result of Location is not compared, but Location still asserts a 302, so a
            // failed edit stops the test here.
            Location(site.Post("/Yonetim/Icerik/KategoriDuzenle?hbrid=" + id, form));
            Assert.Contains(ad + " yeni", site.Text("/Yonetim/Icerik/Kategori"));

            // Adds "Hz" content that points at the new category, which must block the next delete.
            Location(site.Post("/Yonetim/Icerik/IcerikEkle", "TabloKodu", "Hz", "KategoriId", id, "IcerikBaslik", ad));
            Location(site.Delete("/Yonetim/Icerik/Kategori", "/Yonetim/Icerik/KategoriSil?hbrid=" + id));
            // The category survives the delete while content still uses it, and it keeps its
            // edited name.
            Assert.Equal(ad + " yeni", Sql("SELECT KategoriAd FROM KategoriSet WHERE KategoriId = " + id));
            // Removes the blocking content directly in the database so that the second delete can
            // succeed.
            Sql("DELETE FROM BilgiSet WHERE KategoriId = " + id);
            Location(site.Delete("/Yonetim/Icerik/Kategori", "/Yonetim/Icerik/KategoriSil?hbrid=" + id));
            Assert.Equal("0", Sql("SELECT COUNT(*) FROM KategoriSet WHERE KategoriId = " + id));
        }

        [Fact]
        public void ReorderNumbersTheListedContentsFromOne()
        {
            var ids = new string[3];
            for (int i = 0; i < 3; i++)
            {
                // Inserts three "Ha" rows with Siralama 9, so the expected values 1, 2 and 3 can
                // only come from the reorder; each statement returns its new IcerikId.
                ids[i] = Sql("INSERT INTO BilgiSet (IcerikKod, TabloKodu, Siralama) VALUES (1, 'Ha', 9); SELECT LAST_INSERT_ID();");
            }
            // The ids are posted out of order, with a space and a trailing comma, e.g. "12,
            // 10,11,". The action therefore has to trim entries and skip the empty one, and each
            // row's new Siralama is its list position counted from one.
            Assert.Equal("/Yonetim/Icerik/Haberler", Location(site.Post("/Yonetim/Icerik/IcerikSirala", "UrunKodu", $"{ids[2]}, {ids[0]},{ids[1]},")));
            // mysql prints one row per line, so the expected text lists the three ids in their new
            // Siralama order.
            Assert.Equal($"{ids[2]}\t1\n{ids[0]}\t2\n{ids[1]}\t3", Sql($"SELECT IcerikId, Siralama FROM BilgiSet WHERE IcerikId IN ({string.Join(",", ids)}) ORDER BY Siralama"));
            // Posting a single id sends the user back to the reorder page instead of to the list.
            Assert.StartsWith("/Yonetim/Icerik/IcerikSirala", Location(site.Post("/Yonetim/Icerik/IcerikSirala", "UrunKodu", ids[0])));
        }

        [Fact]
        public void SecondContactRecordIsRefused()
        {
            // Empties the table so the first add becomes the only record; with any row left over,
            // that add would be refused as well.
            Sql("DELETE FROM iletisimbilgileriSet;");
            Assert.Equal("/Yonetim/iletisimbilgi/Index", Location(site.Post("/Yonetim/iletisimbilgi/iletisimekle", "Adres", "Bursa", "Telefon", "1")));
            // The second add, with other values, renders the form again with the refusal message
            // instead of redirecting.
            var second = site.Post("/Yonetim/iletisimbilgi/iletisimekle", "Adres", "Ankara");
            Assert.Contains("Daha Önce İletişim Bilgileri Kayıt işlemi Yapılmıştır.", WebUtility.HtmlDecode(Body(second)));
            string id = Sql("SELECT id FROM iletisimbilgileriSet");
            // The edit URL is built from the single id the query returns, so a second row from the
            // refused add would break it.
            var form = site.Form("/Yonetim/iletisimbilgi/iletisimDuzenle/" + id);
            form["Telefon"] = "2";
            Location(site.Post("/Yonetim/iletisimbilgi/iletisimDuzenle/" + id, form));
            Assert.Contains("<td>Bursa</td>", site.Text("/Yonetim/iletisimbilgi"));
            // Only Telefon changes; Adres keeps the value from the first add.
            Assert.Equal("Bursa\t2", Sql("SELECT Adres, Telefon FROM iletisimbilgileriSet"));
            Location(site.Delete("/Yonetim/iletisimbilgi", "/Yonetim/iletisimbilgi/iletisimSil/" + id));
            Assert.Equal("0", Sql("SELECT COUNT(*) FROM iletisimbilgileriSet"));
        }

        [Fact]
        public void ContactMessageIsListedShownAndDeleted()
        {
            string mark = Guid.NewGuid().ToString("N");
            // Messages come from the public form, so one is inserted directly and marked by a GUID
            // in iltad.
            string id = Sql($"INSERT INTO iletisimFormuSet (iltad, iltmesaj) VALUES ('{mark}', 'Merhaba'); SELECT LAST_INSERT_ID();");
            Assert.Contains(mark, site.Text("/Yonetim/iletisimbilgi/iletisimFormu"));
            Assert.Contains("Merhaba", site.Text("/Yonetim/iletisimbilgi/iletisimDetay/" + id));
            Assert.Equal("/Yonetim/iletisimbilgi/iletisimFormu", Location(site.Delete("/Yonetim/iletisimbilgi/iletisimFormu", "/Yonetim/iletisimbilgi/iletisimFormSil/" + id)));
            Assert.Equal("0", Sql("SELECT COUNT(*) FROM iletisimFormuSet WHERE iltId = " + id));
        }

        [Fact]
        public void SecondAboutPageForACategoryAndLanguageIsRefused()
        {
            // Uniqueness is per pair of HakkimizdaKategoriId and DilTurId, so only that pair is
            // cleared and rows for other pairs stay.
            Sql("DELETE FROM HakkimizdaSet WHERE HakkimizdaKategoriId = 2 AND DilTurId = 2;");
            Location(site.Post("/Yonetim/KurumsalBilgi/KurumsalEkle", "HakkimizdaKategoriId", "2", "DilTurId", "2", "HakkimizdaBaslik", "Mission"));
            var second = site.Post("/Yonetim/KurumsalBilgi/KurumsalEkle", "HakkimizdaKategoriId", "2", "DilTurId", "2", "HakkimizdaBaslik", "Other");
            Assert.Contains("Daha Önce Özgeçmiş Bilgileri Kayıt işlemi Yapılmıştır.", WebUtility.HtmlDecode(Body(second)));
            // Exactly one row must exist for the pair; otherwise the joined result breaks the edit
            // URL.
            string id = Sql("SELECT HakkimizdaId FROM HakkimizdaSet WHERE HakkimizdaKategoriId = 2 AND DilTurId = 2");
            var form = site.Form("/Yonetim/KurumsalBilgi/KurumsalDuzenle/" + id);
            form["HakkimizdaIcerik"] = "Metin";
            Location(site.Post("/Yonetim/KurumsalBilgi/KurumsalDuzenle/" + id, form));
            Assert.Contains("Mission", site.Text("/Yonetim/KurumsalBilgi"));
            Assert.Equal("Mission\tMetin", Sql("SELECT HakkimizdaBaslik, HakkimizdaIcerik FROM HakkimizdaSet WHERE HakkimizdaId = " + id));
            Location(site.Delete("/Yonetim/KurumsalBilgi", "/Yonetim/KurumsalBilgi/KurumsalSil/" + id));
            Assert.Equal("0", Sql("SELECT COUNT(*) FROM HakkimizdaSet WHERE HakkimizdaId = " + id));
        }

        [Fact]
        public void SecondSeoRecordIsRefused()
        {
            // Only one SEO record may exist, so the whole table is cleared first.
            Sql("DELETE FROM SeoSet;");
            Location(site.Post("/Yonetim/Seo/SeoEkle", "Baslik", "Servis", "Keyword", "a"));
            var second = site.Post("/Yonetim/Seo/SeoEkle", "Baslik", "Other");
            Assert.Contains("Daha Önce Özgeçmiş Bilgileri Kayıt işlemi Yapılmıştır.", WebUtility.HtmlDecode(Body(second)));
            string id = Sql("SELECT SeoId FROM SeoSet");
            var form = site.Form("/Yonetim/Seo/SeoDuzenle/" + id);
            form["Tanim"] = "Tanim";
            Location(site.Post("/Yonetim/Seo/SeoDuzenle/" + id, form));
            Assert.Contains("Servis", site.Text("/Yonetim/Seo"));
            // Baslik and Keyword keep the values from the first add, while Tanim takes the edited
            // value.
            Assert.Equal("Servis\tTanim\ta", Sql("SELECT Baslik, Tanim, Keyword FROM SeoSet"));
            Location(site.Delete("/Yonetim/Seo", "/Yonetim/Seo/SeoSil/" + id));
            Assert.Equal("0", Sql("SELECT COUNT(*) FROM SeoSet"));
        }

        [Fact]
        public void SliderKeepsAnImageAndRefusesOtherFiles()
        {
            string baslik = "Slider " + Guid.NewGuid().ToString("N");
            // A text file under the File field is refused and must leave no row with this title.
            Location(site.Post("/Yonetim/Slider/SliderEkle", Upload("not.txt", Encoding.ASCII.GetBytes("metin"), "SliderBaslik", baslik)));
            Assert.Equal("0", Sql($"SELECT COUNT(*) FROM SliderSet WHERE SliderBaslik = '{baslik}'"));
            Location(site.Post("/Yonetim/Slider/SliderEkle", Upload("resim.png", Png(40, 20), "SliderBaslik", baslik)));
            string[] row = Sql($"SELECT SliderId, SliderResim FROM SliderSet WHERE SliderBaslik = '{baslik}'").Split('\t');
            string file = Src + "Content/Upload/Slider/Buyuk/" + row[1];
            // The stored file name starts with the title in lower case, its space turned into a
            // hyphen, followed by an underscore. The title holds only ASCII letters, hex digits
            // and one space, so this simple conversion matches the slug.
            Assert.StartsWith(baslik.ToLower().Replace(' ', '-') + "_", row[1]);
            Assert.True(File.Exists(file));
            Assert.Contains(row[1], site.Text("/Yonetim/Slider"));

            var form = site.Form("/Yonetim/Slider/SliderDuzenle?sdrId=" + row[0]);
            form["SliderLink"] = "/iletisim";
            // Re-posts every rendered field as multipart together with a text file. The refused
            // upload must leave the old image name in place, while the link change is still saved.
            Location(site.Post("/Yonetim/Slider/SliderDuzenle?sdrId=" + row[0], Upload("not.txt", Encoding.ASCII.GetBytes("metin"), form.SelectMany(f => new[] { f.Key, f.Value }).ToArray())));
            Assert.Equal(row[1] + "\t/iletisim", Sql("SELECT SliderResim, SliderLink FROM SliderSet WHERE SliderId = " + row[0]));

            Location(site.Delete("/Yonetim/Slider", "/Yonetim/Slider/SliderSil?sdrId=" + row[0]));
            // Deleting the slider also removes its image file from the large-image folder.
            Assert.False(File.Exists(file));
        }
    }
}
