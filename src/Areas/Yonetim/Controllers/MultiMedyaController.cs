/*
 * Serves a second set of admin picture and video screens, keyed only by tk and sid and without the
 * content code kd. Picture uploads follow an extension check, a save, two resized copies in Buyuk
 * and Kucuk, a ResimSet row, and then deletion of the upload. The row's ResimAd, IcerikKod and
 * Siralama come straight from the form. Pictures can be deleted one at a time or all at once for a
 * tk and sid. Videos are plain VideoSet rows listed on the Video page, each with one generated
 * code used as both IcerikKod and VideoKodu.
 */
using LorviVik.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Drawing;
using System.IO;

namespace LorviVik.Areas.Yonetim.Controllers
{
    /// <summary>
    /// Limited to the Administrator and SecurityGuard roles, as MedyaYonetimController is.
    /// </summary>
    [Authorize(Roles = "Administrator,SecurityGuard")]

    public class MultiMedyaController : Controller
    {
        LorviVikEntities db = new LorviVikEntities();
        public ActionResult Resim()
        {
            return View();
        }

        public ActionResult MMResimYukle()
        {
            return View();
        }

        /// <summary>
        /// Unlike the other controller, the file name comes from tk, sid and a new GUID alone, with
        /// no title or clock in it, and every upload gets a unique name. The large copy is 700x465
        /// and the small one 300x199.
        /// </summary>
        public ActionResult ResimEkle(HttpPostedFileBase file, ResimSet s, string tk, int sid, FormCollection collection)
        {

            // An invalid model state or a missing file skips to the redirect without writing
            // anything.
            if (ModelState.IsValid)
            {
                string fn = null;
                if (file != null)
                {

                    var extension = Path.GetExtension(file.FileName);
                    // The check lowercases the extension, so ".PNG" passes when ".png" is listed;
                    // the name built below keeps the extension as uploaded.
                    if (!Extension.ResimUzantilari.Contains(extension.ToLowerInvariant()))
                    {
                        return RedirectToAction("MMResimYukle", "MultiMedya", new { tk = tk, sid = sid });
                    }

                    // For tk "Ur", sid 12 and a ".jpg" upload, the name is "Ur_12_" followed by a
                    // hyphenated GUID and ".jpg". Path.GetFileName keeps only what follows the
                    // last directory separator in the built string.
                    fn = Path.GetFileName(tk + "_" + sid.ToString() + "_" + System.Guid.NewGuid().ToString() + extension);
                    string src = Server.MapPath("~/Content/Upload/Resim/" + fn);

                    file.SaveAs(src);

                    try
                    {
                        using (var image = Image.FromFile(src))
                        {
                            var Buyuk = resimboyutlandir.FixedSize(image, 700, 465);
                            string dest = "~/Content/Upload/Resim/Buyuk/" + fn;
                            Buyuk.Save(Server.MapPath(dest));
                            Buyuk.Dispose();

                            //thumb
                            var Kucuk = resimboyutlandir.FixedSize(image, 300, 199);
                            string thumbPath = "~/Content/Upload/Resim/Kucuk/" + fn;
                            Kucuk.Save(Server.MapPath(thumbPath));
                            Kucuk.Dispose();


                            // ResimAd, IcerikKod and Siralama keep whatever the form bound, so no
                            // first-picture ranking happens here; the action sets only the link,
                            // sid and tk.
                            s.ResimAd = s.ResimAd;
                            s.ResimLink = fn;
                            s.icerikId = sid;
                            s.TabloKodu = tk;
                            s.IcerikKod = s.IcerikKod;
                            s.Siralama = s.Siralama;

                            db.ResimSet.Add(s);

                            db.SaveChanges();
                        };
                    }
                    finally
                    {
                        // The upload is only needed to produce the copies; it is deleted after the
                        // using block frees it, or once it fails to load as an image.
                        Extension.FileDelete(fn, "~/Content/Upload/Resim/");
                    }

                }
                return RedirectToAction("MMResimYukle", "MultiMedya", new { tk = tk, sid = sid });
            }
            return RedirectToAction("MMResimYukle", "MultiMedya", new { tk = tk, sid = sid });
        }



        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult ResimSil(int hbrid, int sid, string tk)
        {

            // An unknown hbrid returns 404; otherwise both resized copies are deleted, and then
            // the row.
            var resim = db.ResimSet.Where(x => x.ResimId == hbrid).FirstOrDefault();


            if (resim == null)
            {
                return HttpNotFound();
            }

            Extension.FileDelete(resim.ResimLink, "~/Content/Upload/Resim/Buyuk/");
            Extension.FileDelete(resim.ResimLink, "~/Content/Upload/Resim/Kucuk/");
            db.ResimSet.Remove(resim);
            db.SaveChanges();
            return RedirectToAction("MMResimYukle", "MultiMedya", new { tk = tk, sid = sid });

        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult AllResimSil(int sid, string tk)
        {
            // Removes every picture of this sid and tk along with its two copies, saving after
            // each row, so rows already handled stay deleted if a later one fails. With no rows,
            // only the redirect happens, and it goes to Resim rather than the upload page.
            var list = db.ResimSet.Where(x => x.icerikId == sid).Where(x => x.TabloKodu == tk).ToList();

            foreach (var row in list)
            {
                // This lookup returns the same entity already tracked from list.
                var item = db.ResimSet.Where(x => x.ResimId == row.ResimId).FirstOrDefault();
                Extension.FileDelete(item.ResimLink, "~/Content/Upload/Resim/Buyuk/");
                Extension.FileDelete(item.ResimLink, "~/Content/Upload/Resim/Kucuk/");
                db.ResimSet.Remove(item);
                db.SaveChanges();

            }
            return RedirectToAction("Resim", "MultiMedya", new { tk = tk, sid = sid });
        }



        public ActionResult Video()
        {
            return View();
        }

        [HttpPost, ValidateInput(false)]
        public ActionResult Video(VideoSet ak, FormCollection collection)
        {

            try
            {
                // One generated value serves as both codes, so a video added here always has
                // IcerikKod equal to VideoKodu.
                long BarkodDeger = Extension.UrunKodUret();
                ak.IcerikKod = BarkodDeger;
                ak.VideoKodu = BarkodDeger;
                db.VideoSet.Add(ak);

                // EklemeTarihi is set after Add and still saved, because the entity is tracked by
                // then.
                ak.EklemeTarihi = DateTime.Now;

                db.SaveChanges();

                return RedirectToAction("/Video");
            }
            catch (Exception e)
            {
                ModelState.AddModelError("", e.GetBaseException().Message);
                return View();
            }
        }



        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult VideoSil(int hbrid, int sid, string tk)
        {
            // An unknown hbrid returns 404; otherwise the row is removed with no file work, and
            // the Video page is shown again.
            var resim = db.VideoSet.Where(x => x.VideoId == hbrid).FirstOrDefault();
            if (resim == null)
            {
                return HttpNotFound();
            }
            db.VideoSet.Remove(resim);
            db.SaveChanges();
            return RedirectToAction("/Video");
        }


        /// <summary>
        /// An unknown hbrid passes a null model to the view.
        /// </summary>
        public ActionResult VideoDuzenle(int hbrid)
        {

            var item = db.VideoSet.Where(x => x.VideoId == hbrid).FirstOrDefault();

            return View(item);
        }



        [HttpPost, ValidateInput(false)]
        public ActionResult VideoDuzenle(VideoSet ak, int VideoId, int sid, string tk, FormCollection collection)
        {
            try
            {

                // Every mapped column is written from the posted object, so fields missing from
                // the form are saved with their bound defaults.
                db.Entry(ak).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();

                return RedirectToAction("/Video");
            }
            catch (Exception e)
            {
                ModelState.AddModelError("", e.GetBaseException().Message);
                // On failure the stored row is reloaded by VideoId so the form can be shown again
                // with the error.
                var item = db.VideoSet.Where(x => x.VideoId == VideoId).FirstOrDefault();
                return View(item);
            }
        }




    }
}
