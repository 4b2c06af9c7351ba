/*
 * Handles the admin screens that attach pictures and videos to a content item, identified by the
 * table code tk, the item id sid and the code kd. Every action passes these values back through
 * its redirect, so the upload page reopens on the same item. Uploaded pictures are checked by
 * extension, saved, resized into a large and a small copy, and recorded in ResimSet. ResimEkle
 * gives Siralama 1 to the first picture of a tk and sid, and ResimSec can move that 1 to another
 * picture. ResimSil removes a row and both copies, while the video actions only add, edit and
 * delete VideoSet rows and never touch files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using LorviVik.Models;

namespace LorviVik.Areas.Yonetim.Controllers
{
    /// <summary>
    /// Every action here requires a signed-in user in the Administrator or SecurityGuard role.
    /// </summary>
    [Authorize(Roles = "Administrator,SecurityGuard")]

    public class MedyaYonetimController : Controller
    {
        public ActionResult ResimYukle()
        {
            return View();
        }
        /// <summary>
        /// One context per controller instance; every action reads and writes through it, so
        /// entities loaded during an action stay tracked until its SaveChanges.
        /// </summary>
        LorviVikEntities db = new LorviVikEntities();
        /// <summary>
        /// Saves an upload under a name built from the content title, writes a 700x327 large copy
        /// and a 300x140 small copy, records the row, then removes the uploaded original. With no
        /// file, or one without a picture's extension, nothing is written and the user is sent
        /// back to the upload page.
        /// </summary>
        public ActionResult ResimEkle(HttpPostedFileBase file, ResimSet s, string tk, int sid, long kd, FormCollection collection)
        {

            // An invalid model state, or a request with no file, skips all work and ends on the
            // same redirect as a success.
            if (ModelState.IsValid)
            {
                string fn = null;
                if (file != null)
                {

                    // The extension keeps its leading dot, as in ".JPG", and is lowercased only
                    // for the check; the saved name keeps the extension as uploaded.
                    var extension = Path.GetExtension(file.FileName);
                    if (!Extension.ResimUzantilari.Contains(extension.ToLowerInvariant()))
                    {
                        return RedirectToAction("ResimYukle", "MedyaYonetim", new { tk = tk, sid = sid, kd = kd });
                    }


                    // For tk "Ur" and "Ha" the picture's name comes from the BilgiSet row whose
                    // IcerikId is sid; for any other tk, ResimAd stays as the form bound it.
                    if (tk == "Ur")
                    {

                        var UrunGetir = db.BilgiSet.Where(x => x.IcerikId == sid).FirstOrDefault();
                        s.ResimAd = UrunGetir.IcerikBaslik;
                        s.IcerikKod = UrunGetir.IcerikKod;
                    }
                    else if (tk == "Ha")
                    {

                        var HakkimdaGetir = db.BilgiSet.Where(x => x.IcerikId == sid).FirstOrDefault();
                        s.ResimAd = HakkimdaGetir.IcerikBaslik;
                        s.IcerikKod = HakkimdaGetir.IcerikKod;
                    }
                    // A title like "Yeni Ürün" with a .jpg upload gives a slug, an underscore, the
                    // Unix time, an underscore, a new GUID and ".jpg", so two uploads of the same
                    // title within the same second still get names of their own.
                    fn = s.ResimAd.UrlSeo() + "_" + Extension.UnixTime() + "_" + Guid.NewGuid().ToString("N") + extension;

                    // The original is written into the Resim folder first so Image.FromFile can
                    // load it by path. The copies go into Buyuk and Kucuk under the same name,
                    // which lets ResimSil find both from ResimLink alone.
                    string src = Server.MapPath("~/Content/Upload/Resim/" + fn);

                    file.SaveAs(src);

                    try
                    {
                        // The using block disposes the image before the finally deletes the file;
                        // Image.FromFile keeps the file open until disposal, so the delete has to
                        // come after the block ends.
                        using (var image = Image.FromFile(src))
                        {
                            var Buyuk = resimboyutlandir.FixedSize(image, 700, 327);
                            string dest = "~/Content/Upload/Resim/Buyuk/" + fn;
                            Buyuk.Save(Server.MapPath(dest));
                            Buyuk.Dispose();

                            //thumb
                            var Kucuk = resimboyutlandir.FixedSize(image, 300, 140);
                            string thumbPath = "~/Content/Upload/Resim/Kucuk/" + fn;
                            Kucuk.Save(Server.MapPath(thumbPath));
                            Kucuk.Dispose();



                            // The count is taken before the new row is added. With no picture
                            // stored yet for this tk and sid it is 0 and Sayi becomes 1; a second
                            // upload finds 1 row and keeps 0.
                            int Sayi = 0;
                            int resimSayisi = db.ResimSet.Where(x => x.TabloKodu == tk).Where(x => x.icerikId == sid).ToList().Count();

                            if (resimSayisi == 0)
                            {
                                Sayi = 1;
                            }

                            s.Siralama = Sayi;
                            // kd replaces the IcerikKod copied from BilgiSet above, so the saved
                            // code is always the one the request carried.
                            s.IcerikKod = kd;
                            // ResimLink holds only the file name; the folder is added where the
                            // path is built, as in ResimSil.
                            s.ResimLink = fn;
                            s.icerikId = sid;
                            s.TabloKodu = tk;
                            db.ResimSet.Add(s);
                            db.SaveChanges();
                        };
                    }
                    finally
                    {
                        // Only the large and small copies stay on disk; the original is deleted
                        // once the record is saved, or once it fails to load as an image.
                        Extension.FileDelete(fn, "~/Content/Upload/Resim/");
                    }

                }
                return RedirectToAction("ResimYukle", "MedyaYonetim", new { tk = tk, sid = sid, kd = kd });
            }
            return RedirectToAction("ResimYukle", "MedyaYonetim", new { tk = tk, sid = sid, kd = kd });
        }


        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult ResimSil(int hbrid, int sid, string tk, long kd)
        {
            // An unknown hbrid returns 404 before any file is touched. Only the Buyuk and Kucuk
            // copies are deleted, since ResimEkle already removed the original.
            var resim = db.ResimSet.Where(x => x.ResimId == hbrid).FirstOrDefault();
            if (resim == null)
            {
                return HttpNotFound();
            }

            Extension.FileDelete(resim.ResimLink, "~/Content/Upload/Resim/Buyuk/");
            Extension.FileDelete(resim.ResimLink, "~/Content/Upload/Resim/Kucuk/");
            db.ResimSet.Remove(resim);
            db.SaveChanges();
            return RedirectToAction("ResimYukle", "MedyaYonetim", new { tk = tk, sid = sid, kd = kd });
        }


        /// <summary>
        /// Makes hbrid the single chosen picture of tk and sid. Every row there with Siralama 1 is
        /// reset to 0 and saved, and then hbrid is set to 1. With rows 3 (Siralama 1) and 7 (0),
        /// choosing 7 leaves 3 at 0 and 7 at 1. Choosing 3 still ends with 3 at 1, because the
        /// reset runs first.
        /// </summary>
        public ActionResult ResimSec(int hbrid, int sid, string tk, long kd, FormCollection collection)
        {

            var resimlist = db.ResimSet.Where(x => x.TabloKodu == tk).Where(x => x.icerikId == sid).Where(x => x.Siralama == 1).ToList();

            if (resimlist.Count() != 0)
            {
                foreach (var item in resimlist)
                {

                    // A query by key inside the same context returns the entity already tracked
                    // from resimlist, so copying its fields back onto itself changes nothing; only
                    // Siralama = 0 is saved.
                    var Siralari = db.ResimSet.Where(gn => gn.ResimId == item.ResimId).FirstOrDefault();
                    Siralari.icerikId = item.icerikId;
                    Siralari.IcerikKod = item.IcerikKod;
                    Siralari.ResimAd = item.ResimAd;
                    Siralari.ResimLink = item.ResimLink;
                    Siralari.Siralama = 0;
                    Siralari.TabloKodu = item.TabloKodu;
                    db.SaveChanges();
                }
            }




            var findResim = db.ResimSet.Where(x => x.ResimId == hbrid).FirstOrDefault();


            // findResim and ResimGuncelle are the same tracked entity, so again only the change of
            // Siralama to 1 reaches the database.
            var ResimGuncelle = db.ResimSet.Where(gn => gn.ResimId == hbrid).FirstOrDefault();
            ResimGuncelle.icerikId = findResim.icerikId;
            ResimGuncelle.IcerikKod = findResim.IcerikKod;
            ResimGuncelle.ResimAd = findResim.ResimAd;
            ResimGuncelle.ResimLink = findResim.ResimLink;
            ResimGuncelle.Siralama = 1;
            ResimGuncelle.TabloKodu = findResim.TabloKodu;
            db.SaveChanges();
            return RedirectToAction("ResimYukle", "MedyaYonetim", new { tk = tk, sid = sid, kd = kd });


        }



        public ActionResult VideoYukle()
        {
            return View();
        }

        /// <summary>
        /// ValidateInput(false) turns off ASP.NET request validation for this post, so the bound
        /// fields may contain markup.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public ActionResult VideoYukle(VideoSet ak, FormCollection collection, int sid, string tk, long kd)
        {

            try
            {
                // kd ties the video to its content item, and UrunKodUret supplies VideoKodu.
                // EklemeTarihi is set after Add but is still saved, because the entity is already
                // tracked when SaveChanges runs.
                ak.IcerikKod = kd;
                ak.VideoKodu = Extension.UrunKodUret();
                db.VideoSet.Add(ak);

                ak.EklemeTarihi = DateTime.Now;

                db.SaveChanges();


                return RedirectToAction("/VideoYukle", new { tk = tk, sid = sid, kd = kd });
            }
            catch (Exception e)
            {
                // On any failure the base exception's message is shown with the form, which is
                // redisplayed with no model.
                ModelState.AddModelError("", e.GetBaseException().Message);
                return View();
            }
        }


        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult VideoSil(int hbrid, int sid, string tk, long kd)
        {
            // Deleting a video removes only its row; no file is involved. An unknown hbrid gives
            // 404.
            var resim = db.VideoSet.Where(x => x.VideoId == hbrid).FirstOrDefault();
            if (resim == null)
            {
                return HttpNotFound();
            }
            db.VideoSet.Remove(resim);
            db.SaveChanges();
            return RedirectToAction("/VideoYukle", new { tk = tk, sid = sid, kd = kd });
        }


        public ActionResult VideoDuzenle(int hbrid)
        {

            // An unknown hbrid passes a null model to the view.
            var item = db.VideoSet.Where(x => x.VideoId == hbrid).FirstOrDefault();

            return View(item);
        }



        [HttpPost, ValidateInput(false)]
        public ActionResult VideoDuzenle(VideoSet ak, int VideoId, int sid, string tk, long kd, FormCollection collection)
        {
            try
            {

                // Attaching the posted object as Modified writes every mapped column from the
                // bound values. Any column the form does not post is therefore saved with its
                // bound default.
                db.Entry(ak).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();

                return RedirectToAction("/VideoYukle", new { tk = tk, sid = sid, kd = kd });
            }
            catch (Exception e)
            {
                ModelState.AddModelError("", e.GetBaseException().Message);
                // On failure the stored row is reloaded by VideoId, so the form shows the saved
                // values together with the error.
                var item = db.VideoSet.Where(x => x.VideoId == VideoId).FirstOrDefault();
                return View(item);
            }
        }
    }
}
