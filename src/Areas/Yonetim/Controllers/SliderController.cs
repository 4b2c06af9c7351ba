/*
 * Manages slider entries through the Entity Framework context: it lists them, adds one with an
 * uploaded image, edits the text and optionally replaces the image, and deletes a row together
 * with its file. Images are stored under ~/Content/Upload/Slider/Buyuk/, and each row's
 * SliderResim holds only the file name. Because of this, writing or deleting a file and changing
 * that name have to be kept in step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using LorviVik.Models;
using SecurityGuard.Extensions;

namespace LorviVik.Areas.Yonetim.Controllers
{
    /// <summary>
    /// Members of either the Administrator role or the SecurityGuard role can reach every action in
    /// this controller.
    /// </summary>
    [Authorize(Roles = "Administrator,SecurityGuard")]
    public class SliderController : Controller
    {
        //
        // GET: /Yonetim/Slider/

        LorviVikEntities db = new LorviVikEntities();

        public ActionResult Index()
        {
            // Sorted by descending SliderId, so rows with the highest ids are listed first.
            var listeleme = db.SliderSet.OrderByDescending(x => x.SliderId).ToList();
            return View(listeleme);
        }

        public ActionResult SliderEkle()
        {
            return View();
        }

        [HttpPost]
        public ActionResult SliderEkle(HttpPostedFileBase file,SliderSet m, FormCollection collection)
        {

            // If the post is invalid or has no file, nothing is saved and the user is still sent
            // back to the list without seeing the form again.
            if (ModelState.IsValid == true)
            {
                string sfileName = null;
                if (m.File != null)
                {
                    string fileExtension = Path.GetExtension(m.File.FileName);
                    // Name is "<slug of title>_<unix time>_<new GUID><original extension>"; the GUID
                    // keeps two sliders with the same title from sharing a file.
                    sfileName = m.SliderBaslik.ToLower().UrlSeo() + "_" + Extension.UnixTime().ToString() + "_" + Guid.NewGuid().ToString("N") + fileExtension;
                    file.SaveAs(Server.MapPath("~/Content/Upload/Slider/Buyuk/" + sfileName));
                    m.SliderResim = sfileName;
                    // A new entity is filled in field by field rather than adding the bound model.
                    // Only the columns copied here come from the form, and SliderId keeps its
                    // default.
                    SliderSet s = new SliderSet();
                    s.YayinDurumu = m.YayinDurumu;
                    s.SliderResim = sfileName;
                    s.SliderBaslik = m.SliderBaslik;
                    s.SliderBasliken = m.SliderBasliken;
                    s.SliderBaslikar = m.SliderBaslikar;
                    s.SliderBaslikru = m.SliderBaslikru;
                    s.SliderOzettr = m.SliderOzettr;
                    s.SliderOzeten = m.SliderOzeten;
                    s.SliderOzetar = m.SliderOzetar;
                    s.SliderOzetru = m.SliderOzetru;
                    s.SliderLink = m.SliderLink;
                    s.SliderBaslik = m.SliderBaslik;

                    db.SliderSet.Add(s);
                    db.SaveChanges();

                }

            }

            return RedirectToAction("index");

        }

        /// <summary>
        /// If the id is unknown, FirstOrDefault returns null and the view receives a null model.
        /// </summary>
        public ActionResult SliderDuzenle(int sdrId)
        {

            var model = db.SliderSet.Where(x => x.SliderId == sdrId).FirstOrDefault();
            return View(model);
        }
        [HttpPost]
        public ActionResult SliderDuzenle(HttpPostedFileBase file,SliderSet m, int SliderId, FormCollection collection)
        {

            // Any exception in either branch sends the user back to this edit form with the same
            // id. A missing row is one such case, because it leaves a null entity below.
            try
            {

                string sfileName = null;
                // Loaded untracked before the upload, so the old image name is still known once
                // the row's new one is set.
                var silinecekExtent = db.SliderSet.AsNoTracking().Where(x => x.SliderId == SliderId).FirstOrDefault();
                // An upload that fails SliderSet.File's checks is not stored and the current
                // picture stays.
                if (m.File!=null && ModelState.IsValid)
                {
                    string fileExtension = Path.GetExtension(m.File.FileName);
                    sfileName = m.SliderBaslik.ToLower().UrlSeo() + "_" + Extension.UnixTime().ToString() + "_" + Guid.NewGuid().ToString("N") + fileExtension;
                    file.SaveAs(Server.MapPath("~/Content/Upload/Slider/Buyuk/" + sfileName));
                    m.SliderResim = sfileName;
                    // This copy is tracked, unlike the untracked copy above, so SaveChanges writes
                    // these assignments to the database.
                    SliderSet s = db.SliderSet.Where(gn => gn.SliderId == SliderId).FirstOrDefault();
                    s.YayinDurumu = m.YayinDurumu;
                    s.SliderResim = sfileName;
                    s.SliderBaslik = m.SliderBaslik;
                    s.SliderBasliken = m.SliderBasliken;
                    s.SliderBaslikar = m.SliderBaslikar;
                    s.SliderBaslikru = m.SliderBaslikru;
                    s.SliderOzettr = m.SliderOzettr;
                    s.SliderOzeten = m.SliderOzeten;
                    s.SliderOzetar = m.SliderOzetar;
                    s.SliderOzetru = m.SliderOzetru;
                    s.SliderLink = m.SliderLink;
                    db.SaveChanges();
                    // The old image is deleted only after the row points at the new file, so a
                    // failed upload or save leaves the current picture in place.
                    Extension.FileDelete(silinecekExtent.SliderResim, "~/Content/Upload/Slider/Buyuk/");


                }
                else
                {
                    // Without a valid new upload, only the text fields, link and publish state are
                    // taken from the form.
                    var linkDuzenle = db.SliderSet.Where(gn => gn.SliderId == SliderId).FirstOrDefault();
                    linkDuzenle.SliderResim = m.SliderResim;
                    linkDuzenle.SliderBaslik = m.SliderBaslik;
                    linkDuzenle.SliderBasliken = m.SliderBasliken;
                    linkDuzenle.SliderBaslikar = m.SliderBaslikar;
                    linkDuzenle.SliderBaslikru = m.SliderBaslikru;
                    linkDuzenle.SliderOzettr = m.SliderOzettr;
                    linkDuzenle.SliderOzeten = m.SliderOzeten;
                    linkDuzenle.SliderOzetar = m.SliderOzetar;
                    linkDuzenle.SliderOzetru = m.SliderOzetru;
                    linkDuzenle.SliderLink = m.SliderLink;
                    linkDuzenle.YayinDurumu = m.YayinDurumu;
                    // This replaces the posted SliderResim with the stored name. As a result, this
                    // form can only change the image through an upload, and cannot clear it.
                    linkDuzenle.SliderResim = silinecekExtent.SliderResim;
                    db.SaveChanges();
                }
   
                return RedirectToAction("Index");
            }
            catch
            {
                return RedirectToAction("SliderDuzenle", "Slider", new { sdrId = SliderId });
            }

        }
        
        /// <summary>
        /// Deleting requires a POST that carries a valid anti-forgery token.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult SliderSil(int sdrId)
        {
            var model = db.SliderSet.Where(x => x.SliderId == sdrId).FirstOrDefault();

            // An unknown id returns 404 before any file or row is touched.
            if (model == null)
            {
                return HttpNotFound();
            }
            //Dizin içindeki dosyayı sil.
            Extension.FileDelete(model.SliderResim, "~/Content/Upload/Slider/Buyuk/");
            // The row is removed only after its image file has been deleted from the folder.
            db.SliderSet.Remove(model);
            db.SaveChanges();

           

            return RedirectToAction("index");


        }
    }
}
