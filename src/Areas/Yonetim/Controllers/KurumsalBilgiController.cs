/*
 * Admin-area controller, limited to the Administrator and SecurityGuard roles, for the
 * HakkimizdaSet records, each tied to a category and a language. Creating allows at most one
 * record for each pair of HakkimizdaKategoriId and DilTurId. Editing saves the whole posted
 * entity, and deleting accepts only POST with an anti-forgery token. ViewBag lasts only for the
 * current request, so any action that renders a form rebuilds the SelectLists it needs, including
 * on the error paths that redisplay the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using LorviVik.Models;
using System.Data;
using System.Web.UI;
using Microsoft.Ajax.Utilities;
using System.Data.Entity.Validation;

namespace LorviVik.Areas.Yonetim.Controllers
{
    [Authorize(Roles = "Administrator,SecurityGuard")]
    public class KurumsalBilgiController : Controller
    {
        private LorviVikEntities db = new LorviVikEntities();

        #region Kurumsal Bilgiler
        public ActionResult Index()
        {
            var cs = db.HakkimizdaSet;
            return View(cs);
        }
        
        public ActionResult KurumsalEkle()
        {
            // The values are ids and the display text comes from HakkimizdaKategoriTr. The ViewBag
            // keys match the model's property names.
            ViewBag.HakkimizdaKategoriId = new SelectList(db.HakkimizdaKategoriSet, "HakkimizdaKategoriId", "HakkimizdaKategoriTr");
            ViewBag.DilTurId = new SelectList(db.DilTurSet, "DilTurId", "DilTurAd");
            return View();
        }
        [HttpPost, ValidateInput(false)]
        public ActionResult KurumsalEkle(HakkimizdaSet ak, FormCollection collection)
        {
            // The two Where calls are joined as AND. For example, if a record with category 3 and
            // language 1 already exists, a new post for category 3 and language 1 counts 1 and is
            // refused, while category 3 with language 2 counts 0 and is added.
            var deger = db.HakkimizdaSet.Where(x => x.HakkimizdaKategoriId == ak.HakkimizdaKategoriId).Where(x => x.DilTurId == ak.DilTurId).Count();
            if (deger == 0)
            {
                try
                {
                    db.HakkimizdaSet.Add(ak);
                    db.SaveChanges();
                    ModelState.AddModelError("Firmahata", "Daha Önce Özgeçmiş Bilgileri Kayıt işlemi Yapılmıştır. Düzenleme Yapabilirsiniz... ");
                    return RedirectToAction("/Index");
                }
                catch (Exception e)
                {
                    ModelState.AddModelError("", e.GetBaseException().Message);
                    // The view is rendered again within this POST, so both lists have to be
                    // rebuilt here or the form would have no options.
                    ViewBag.HakkimizdaKategoriId = new SelectList(db.HakkimizdaKategoriSet, "HakkimizdaKategoriId", "HakkimizdaKategoriTr");
                    ViewBag.DilTurId = new SelectList(db.DilTurSet, "DilTurId", "DilTurAd");
                    return View();
                }
            }
            else
            {
                ModelState.AddModelError("Firmahata", "Daha Önce Özgeçmiş Bilgileri Kayıt işlemi Yapılmıştır. Düzenleme Yapabilirsiniz... ");
                ViewBag.HakkimizdaKategoriId = new SelectList(db.HakkimizdaKategoriSet, "HakkimizdaKategoriId", "HakkimizdaKategoriTr");
                ViewBag.DilTurId = new SelectList(db.DilTurSet, "DilTurId", "DilTurAd");
                return View();
            }
        }
        
        public ActionResult KurumsalDuzenle(int id)
        {
            var cs = db.HakkimizdaSet.Where(x => x.HakkimizdaId == id).FirstOrDefault();
            if (cs == null)
            {
                // Returning 404 early also keeps the next line from reading DilTurSet on a null
                // record.
                return HttpNotFound();
            }
            // Only the language list is built for editing. Its fourth argument preselects the
            // record's current language, read through the DilTurSet navigation property.
            ViewBag.DilTurId = new SelectList(db.DilTurSet, "DilTurId", "DilTurAd", cs.DilTurSet.DilTurId);
            return View(cs);
        }
        [HttpPost, ValidateInput(false)]
        public ActionResult KurumsalDuzenle(int HakkimizdaId, HakkimizdaSet ak, FormCollection collection)
        {
            try
            {
                // Every mapped column is overwritten with the posted values, as in the contact
                // controller's edit.
                db.Entry(ak).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return RedirectToAction("/Index");
            }
            catch (Exception e)
            {
                ModelState.AddModelError("", e.GetBaseException().Message);
                // Looks the record up again by HakkimizdaId to supply the redisplayed model and
                // the preselected language.
                var cs = db.HakkimizdaSet.Where(x => x.HakkimizdaId == HakkimizdaId).FirstOrDefault();
                ViewBag.DilTurId = new SelectList(db.DilTurSet, "DilTurId", "DilTurAd", cs.DilTurSet.DilTurId);
                return View(cs);
            }
        }
        
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult KurumsalSil(int id)
        {
            // Missing ids get 404 before Remove, because Remove needs a loaded entity.
            var cs = db.HakkimizdaSet.Where(x => x.HakkimizdaId == id).FirstOrDefault();
            if (cs == null)
            {
                return HttpNotFound();
            }
            db.HakkimizdaSet.Remove(cs);
            db.SaveChanges();
            return RedirectToAction("/Index");
        }
        #endregion
    }
}
