/*
 * Checks picture and video handling in the admin area. Uploads go through the two picture actions,
 * and the resulting ResimSet rows, the resized copies on disk and the listing pages are checked
 * against each other. Sizes are read back from the saved files with System.Drawing, and file
 * counts taken before and after show that refused uploads write nothing. A final test calls
 * resimboyutlandir.FixedSize directly and checks where it places a picture inside a fixed frame.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using LorviVik.Models;
using Xunit;
using static LorviVik.Tests.Site;

namespace LorviVik.Tests
{
    public class MediaTests
    {
        private readonly Site site = new Site(signedIn: true);

        /// <summary>
        /// Opens the file only long enough to read its size; disposing the image releases the file,
        /// so later delete checks can see it removed.
        /// </summary>
        private static Size SizeOf(string path)
        {
            using (var image = Image.FromFile(path))
            {
                return image.Size;
            }
        }

        /// <summary>A picture's bytes under another extension, and text under a picture's, leave no file in the upload folders.</summary>
        private void NonPicturesLeaveNoFile(string upload)
        {
            // Counts files in every subfolder, so a stray copy in either size folder or in the
            // root would change the total.
            int files = Directory.GetFiles(Src + "Content/Upload/Resim/", "*", SearchOption.AllDirectories).Length;
            // Picture bytes under a non-picture extension must still redirect. The second post,
            // text under a picture extension, is checked only through the file count.
            Location(site.Post(upload, Upload("a.aspx", Png(10, 10))));
            site.Post(upload, Upload("c.png", Encoding.ASCII.GetBytes("metin")));
            Assert.Equal(files, Directory.GetFiles(Src + "Content/Upload/Resim/", "*", SearchOption.AllDirectories).Length);
        }

        [Fact]
        public void ContentPicturesGetTwoCopiesAndOneLead()
        {
            // The content row supplies the title "Yeni Ürün", from which the picture name and slug
            // are built.
            string sid = Sql("INSERT INTO BilgiSet (IcerikKod, TabloKodu, IcerikBaslik) VALUES (77, 'Ha', 'Yeni Ürün'); SELECT LAST_INSERT_ID();");
            string page = $"/Yonetim/MedyaYonetim/ResimYukle?tk=Ha&sid={sid}&kd=77";
            NonPicturesLeaveNoFile($"/Yonetim/MedyaYonetim/ResimEkle?tk=Ha&sid={sid}&kd=77");
            for (int i = 0; i < 2; i++)
            {
                Assert.StartsWith("/Yonetim/MedyaYonetim/ResimYukle", Location(site.Post($"/Yonetim/MedyaYonetim/ResimEkle?tk=Ha&sid={sid}&kd=77", Upload("a.png", Png(800, 400)))));
            }
            string[] rows = Sql($"SELECT ResimId, ResimLink, Siralama, ResimAd, IcerikKod FROM ResimSet WHERE TabloKodu = 'Ha' AND icerikId = {sid} ORDER BY ResimId").Split('\n');
            string[] first = rows[0].Split('\t'), second = rows[1].Split('\t');
            // The first picture becomes the lead with Siralama 1 and takes the content title as
            // ResimAd and the kd value 77 as IcerikKod; the second picture gets 0.
            Assert.Equal(new[] { "1", "Yeni Ürün", "77" }, new[] { first[2], first[3], first[4] });
            Assert.Equal("0", second[2]);
            Assert.StartsWith("yeni-urun_", first[1]);
            // An 800 by 400 upload is stored as 700 by 327 in the large folder and 300 by 140 in
            // the small one, and no copy is left in the folder root.
            Assert.Equal(new Size(700, 327), SizeOf(Src + "Content/Upload/Resim/Buyuk/" + first[1]));
            Assert.Equal(new Size(300, 140), SizeOf(Src + "Content/Upload/Resim/Kucuk/" + first[1]));
            Assert.False(File.Exists(Src + "Content/Upload/Resim/" + first[1]));
            Assert.Contains("Kucuk/" + second[1], site.Text(page));

            // Choosing the second picture makes it the lead and sets the first back to 0, which
            // reads as "0\n1" in ResimId order.
            Location(site.Get($"/Yonetim/MedyaYonetim/ResimSec?hbrid={second[0]}&tk=Ha&sid={sid}&kd=77"));
            Assert.Equal("0\n1", Sql($"SELECT Siralama FROM ResimSet WHERE icerikId = {sid} AND TabloKodu = 'Ha' ORDER BY ResimId"));

            // Deleting removes the row and both size copies.
            Location(site.Delete(page, $"/Yonetim/MedyaYonetim/ResimSil?hbrid={first[0]}&tk=Ha&sid={sid}&kd=77"));
            Assert.Equal("0", Sql("SELECT COUNT(*) FROM ResimSet WHERE ResimId = " + first[0]));
            Assert.False(File.Exists(Src + "Content/Upload/Resim/Buyuk/" + first[1]));
            Assert.False(File.Exists(Src + "Content/Upload/Resim/Kucuk/" + first[1]));
        }

        [Fact]
        public void GalleryPicturesGetTwoCopiesAndGoTogether()
        {
            // A random six-digit sid keeps this gallery apart from rows left behind by earlier
            // runs.
            string sid = new Random().Next(100000, 999999).ToString();
            NonPicturesLeaveNoFile($"/Yonetim/MultiMedya/ResimEkle?tk=Gl&sid={sid}");
            Location(site.Post($"/Yonetim/MultiMedya/ResimEkle?tk=Gl&sid={sid}", Upload("b.png", Png(300, 300), "ResimAd", "Galeri")));
            string link = Sql($"SELECT ResimLink FROM ResimSet WHERE TabloKodu = 'Gl' AND icerikId = {sid}");
            // A square 300 by 300 upload is stored as 700 by 465 and 300 by 199, so gallery copies
            // do not keep the source's square shape.
            Assert.Equal(new Size(700, 465), SizeOf(Src + "Content/Upload/Resim/Buyuk/" + link));
            Assert.Equal(new Size(300, 199), SizeOf(Src + "Content/Upload/Resim/Kucuk/" + link));
            // The gallery list links to the upload page, with the ampersand HTML-encoded as the
            // page renders it.
            Assert.Contains($"MMResimYukle?tk=Gl&amp;sid={sid}", site.Text("/Yonetim/MultiMedya/Resim"));
            Assert.Contains(link, site.Text($"/Yonetim/MultiMedya/MMResimYukle?tk=Gl&sid={sid}"));

            // AllResimSil removes every picture of the gallery at once, both rows and files.
            Location(site.Delete("/Yonetim/MultiMedya/Resim", $"/Yonetim/MultiMedya/AllResimSil?tk=Gl&sid={sid}"));
            Assert.Equal("0", Sql($"SELECT COUNT(*) FROM ResimSet WHERE TabloKodu = 'Gl' AND icerikId = {sid}"));
            Assert.False(File.Exists(Src + "Content/Upload/Resim/Buyuk/" + link));
        }

        /// <summary>
        /// The first row covers a video bound to content through tk, sid and kd; the second covers
        /// a gallery video with sid 0. The delete URL is a format string that receives the VideoId.
        /// </summary>
        [Theory]
        [InlineData("/Yonetim/MedyaYonetim/VideoYukle?tk=Hz&sid=5&kd=55", "/Yonetim/MedyaYonetim/VideoDuzenle?tk=Hz&sid=5&kd=55&hbrid=", "/Yonetim/MedyaYonetim/VideoSil?hbrid={0}&tk=Hz&sid=5&kd=55")]
        [InlineData("/Yonetim/MultiMedya/Video", "/Yonetim/MultiMedya/VideoDuzenle?tk=&sid=0&hbrid=", "/Yonetim/MultiMedya/VideoSil?hbrid={0}&sid=0")]
        public void VideoIsAddedEditedAndDeleted(string list, string edit, string delete)
        {
            string ad = "Video " + Guid.NewGuid().ToString("N");
            // The add form is on the list page itself, so its rendered fields are reused.
            var form = site.Form(list);
            form["VideoAd"] = ad;
            form["VideoLink"] = "https://video.example/1";
            Location(site.Post(list, form));
            Assert.Contains(ad, site.Text(list));
            // Selects VideoId, IcerikKod, VideoKodu, and a 1 or 0 flag for whether EklemeTarihi
            // was set.
            string[] row = Sql($"SELECT VideoId, IcerikKod, VideoKodu, EklemeTarihi IS NOT NULL FROM VideoSet WHERE VideoAd = '{ad}'").Split('\t');
            Assert.Equal("1", row[3]);
            // With kd=55, IcerikKod is 55 and VideoKodu differs from it; without kd, the two are
            // equal.
            Assert.True(list.Contains("kd=55") ? row[1] == "55" && row[2] != "55" : row[1] == row[2]);

            form = site.Form(edit + row[0]);
            form["VideoEmbedKod"] = "<iframe></iframe>";
            Location(site.Post(edit + row[0], form));
            // The edit stores the embed code and keeps VideoLink and IcerikKod unchanged.
            Assert.Equal($"<iframe></iframe>\thttps://video.example/1\t{row[1]}", Sql("SELECT VideoEmbedKod, VideoLink, IcerikKod FROM VideoSet WHERE VideoId = " + row[0]));

            Location(site.Delete(list, string.Format(delete, row[0])));
            Assert.Equal("0", Sql("SELECT COUNT(*) FROM VideoSet WHERE VideoId = " + row[0]));
        }

        [Fact]
        public void FixedSizeLetterboxesInsideTheFrame()
        {
            // A red 800 by 400 picture fitted into a 200 by 200 frame becomes 200 by 100, centred
            // with 50 white rows above and below. Rows 50 to 149 are therefore red: rows 45 and
            // 155 must be white, and rows 55 and 145 red.
            using (var wide = new Bitmap(800, 400))
            {
                wide.SetResolution(96, 96);
                Graphics.FromImage(wide).Clear(Color.Red);
                using (var framed = (Bitmap)resimboyutlandir.FixedSize(wide, 200, 200))
                {
                    Assert.Equal(new Size(200, 200), framed.Size);
                    Assert.Equal(Color.White.ToArgb(), framed.GetPixel(100, 45).ToArgb());
                    Assert.Equal(Color.Red.ToArgb(), framed.GetPixel(100, 55).ToArgb());
                    Assert.Equal(Color.Red.ToArgb(), framed.GetPixel(100, 145).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), framed.GetPixel(100, 155).ToArgb());
                }
            }
        }
    }
}
