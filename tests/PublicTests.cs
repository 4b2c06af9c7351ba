/*
 * Visits the public site as an anonymous client and checks pages, paging, detail visibility and
 * the contact form against rows it inserts itself.
 */
using System;
using System.Net;
using Xunit;

namespace LorviVik.Tests
{
    public class PublicTests
    {
        private readonly Site site = new Site();

        [Fact]
        public void StaticPageShowsItsHeading()
        {
            Assert.Contains("<h1>Bursa Sytavio Klima Servisi</h1>", site.Text("/Bursa_Sytavio_Klima_Servisi"));
        }

        [Fact]
        public void ArticlesListSevenNewestAPage()
        {
            string mark = Guid.NewGuid().ToString("N");
            // Inserts eight articles in category 3; at seven per page, the oldest one, numbered 1,
            // is pushed onto the second page.
            for (int i = 1; i <= 8; i++)
            {
                Site.Sql($"INSERT INTO BilgiSet (BilgiKategoriId, IcerikKod, IcerikBaslik, YayinDurum) VALUES (3, 1, 'Makale {mark} {i}', 1);");
            }
            // The trailing "<" makes the match end where the title ends in the markup.
            Assert.DoesNotContain($"Makale {mark} 1<", site.Text("/LorviVik"));
            Assert.Contains($"Makale {mark} 2<", site.Text("/LorviVik"));
            string second = site.Text("/LorviVik?page=2");
            Assert.Contains($"Makale {mark} 1<", second);
            Assert.Contains("href=\"/LorviVik?page=1\"", second);
        }

        [Fact]
        public void DetailShowsAPublishedRowAndSendsOthersToTheErrorPage()
        {
            // A multi-row insert returns the id of its first row, so the published row has that id
            // and the draft, with YayinDurum 0, has id + 1.
            string id = Site.Sql("INSERT INTO BilgiSet (IcerikKod, IcerikBaslik, IcerikOzet, IcerikDetay, YayinDurum) VALUES (1, 'Yayında', 'Özet', '<b>Gövde</b>', 1), (1, 'Taslak', '', '', 0); SELECT LAST_INSERT_ID();");
            string page = site.Text("/ServisHizmetleri/ServisDetayi/" + id);
            Assert.Contains("<h1>Yayında</h1>", page);
            Assert.Contains("<b>Gövde</b>", page);
            // The draft is not shown; its detail route answers with a redirect to the error page.
            var draft = site.Get("/LorviVik/Detay/" + (int.Parse(id) + 1));
            Assert.Equal(HttpStatusCode.Found, draft.StatusCode);
            Assert.Equal("/Hata", draft.Headers.Location.OriginalString);
            Assert.Contains("<h1>Hata</h1>", site.Text("/Hata"));
        }

        [Fact]
        public void ContactFormMailsAndSavesTheMessage()
        {
            string mark = Guid.NewGuid().ToString("N");
            var response = site.Post("/iletisim", "iltad", "Ayşe", "iltsoyad", "Yılmaz", "iltmail", "ayse@example.test", "ilttel", "555", "iltkonu", "Klima", "iltmesaj", mark);
            Assert.Contains("Mesajınız Tarafımıza İletilmiştir.", WebUtility.HtmlDecode(Site.Body(response)));
            Assert.Contains("Mesaj :" + mark, Site.LastMail());
            // The saved row records the loopback IP the test connects from, DilTurId 1, and a set
            // eklemetarihi.
            Assert.Equal("Ayşe\tYılmaz\t127.0.0.1\t1", Site.Sql($"SELECT iltad, iltsoyad, IP, DilTurId FROM iletisimFormuSet WHERE iltmesaj = '{mark}' AND eklemetarihi IS NOT NULL;"));
        }
    }
}
