/*
 * Manages the site's SEO settings in SeoSet, where this controller allows at most one row to be
 * added. Index lists the rows, and SeoEkle inserts only while the table is empty. SeoDuzenle
 * overwrites a row from the posted form, and SeoSil deletes one.
 */
using LorviVik.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace LorviVik.Areas.Yonetim.Controllers
{
    /// <summary>
    /// All actions require the Administrator or SecurityGuard role.
    /// </summary>
    [Authorize(Roles = "Administrator,SecurityGuard")]

    public class SeoController : Controller
    {
        LorviVikEntities db = new LorviVikEntities();
        public ActionResult Index()
        {

            var list = db.SeoSet.ToList();
            return View(list);
        }

        public ActionResult SeoEkle()
        {
            return View();
        }

        [HttpPost]
        public ActionResult SeoEkle(SeoSet ak, FormCollection collection)
        {
            // The insert runs only when SeoSet is empty. When a row is present, the form comes
            // back with the "Firmahata" error instead, so changes must go through SeoDuzenle.
            if (db.SeoSet.Count() == 0)
            {
                try
                {
                    db.SeoSet.Add(ak);
                    db.SaveChanges();
                    ModelState.AddModelError("Firmahata", "Daha Önce Özgeçmiş Bilgileri Kayıt işlemi Yapılmıştır. Düzenleme Yapabilirsiniz... ");
                    return RedirectToAction("/Index");
                }
                catch (Exception e)
                {
                    // A failed save redisplays the form with the base exception's message.
                    ModelState.AddModelError("", e.GetBaseException().Message);
                    return View();
                }
            }

            ModelState.AddModelError("Firmahata", "Daha Önce Özgeçmiş Bilgileri Kayıt işlemi Yapılmıştır. Düzenleme Yapabilirsiniz... ");
            return View();
        }

        public ActionResult SeoDuzenle(int id)
        {
            // An unknown id passes a null model to the view.
            var item = db.SeoSet.Where(x => x.SeoId == id).FirstOrDefault();
            return View(item);
        }

        [HttpPost]
        public ActionResult SeoDuzenle(SeoSet ak, int SeoId, FormCollection collection)
        {
            try
            {
                // Marking the posted object Modified writes all its mapped columns, keyed by its
                // SeoId, without loading the stored row first. On failure the form is shown again
                // with no model.
                db.Entry(ak).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return RedirectToAction("/Index");
            }
            catch (Exception e)
            {
                ModelState.AddModelError("", e.GetBaseException().Message);
                return View();
            }
        }



        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult SeoSil(int id)
        {
            // An unknown id gives 404. Deleting the single record allows a new one to be added.
            var item = db.SeoSet.Where(x => x.SeoId == id).FirstOrDefault();
            if (item == null)
            {
                return HttpNotFound();
            }
            db.SeoSet.Remove(item);
            db.SaveChanges();
            return RedirectToAction("/Index");
        }


    }
}
