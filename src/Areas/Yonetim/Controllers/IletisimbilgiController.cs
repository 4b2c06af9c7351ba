/*
 * Admin-area controller, limited to the Administrator and SecurityGuard roles, that keeps one
 * contact-information record and lets staff list, view and delete submitted contact-form entries.
 * Every action works through the controller's own db context. Reads pass entities straight to
 * views, and writes call SaveChanges and then redirect to a list action. A record can be added
 * only while the table is empty, so after that changes go through iletisimDuzenle. Deletes accept
 * only POST with an anti-forgery token and return 404 for an unknown id.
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
    public class iletisimbilgiController : Controller
    {
        private LorviVikEntities db = new LorviVikEntities();

        #region İletişim Bilgileri
        public ActionResult Index()
        {
            // The set itself goes to the view, so the query runs only when the view enumerates it.
            var cs = db.iletisimbilgileriSet;
            return View(cs);
        }
        public ActionResult iletisimekle()
        {
            return View();
        }
        /// <summary>
        /// ValidateInput(false) turns off request validation, so posted fields may contain HTML
        /// markup.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public ActionResult iletisimekle(iletisimbilgileriSet ak, FormCollection collection)
        {
            // Counts the whole table, so any existing row sends the request to the else branch.
            // For example, with 1 row stored, deger is 1 and the error is shown.
            var deger = db.iletisimbilgileriSet.Count();
            if (deger == 0)
            {
                try
                {
                    db.iletisimbilgileriSet.Add(ak);
                    db.SaveChanges();
                    ModelState.AddModelError("Firmahata", "Daha Önce İletişim Bilgileri Kayıt işlemi Yapılmıştır. Düzenleme Yapabilirsiniz... ");
                    return RedirectToAction("/Index");
                }
                catch (Exception e)
                {
                    // GetBaseException reaches the innermost exception, such as the database error
                    // under an update exception, and shows its message as a model-level error.
                    ModelState.AddModelError("", e.GetBaseException().Message);
                    return View();
                }
            }
            else
            {
                ModelState.AddModelError("Firmahata", "Daha Önce İletişim Bilgileri Kayıt işlemi Yapılmıştır. Düzenleme Yapabilirsiniz... ");
                return View();
            }
        }

        public ActionResult iletisimDuzenle(int id)
        {
            // FirstOrDefault yields null when no row has this id, and the view then gets a null
            // model.
            var cs = db.iletisimbilgileriSet.Where(x => x.id == id).FirstOrDefault();
            return View(cs);
        }
        [HttpPost, ValidateInput(false)]
        public ActionResult iletisimDuzenle(iletisimbilgileriSet ak, int id, FormCollection collection)
        {
            try
            {
                // Marking the posted object Modified writes every mapped column, so a property not
                // posted by the form is saved with its default value.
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
        public ActionResult iletisimSil(int id)
        {
            var cs = db.iletisimbilgileriSet.Where(x => x.id == id).FirstOrDefault();
            if (cs == null)
            {
                return HttpNotFound();
            }
            db.iletisimbilgileriSet.Remove(cs);
            db.SaveChanges();
            return RedirectToAction("/Index");
        }
        #endregion

        #region İletişim Formu
        public ActionResult iletisimFormu()
        {
            // Sorted by iltId descending so the newest entries come first; ids 2, 7 and 5 list as
            // 7, 5, 2.
            List<iletisimFormuSet> iletisimFormu = db.iletisimFormuSet.OrderByDescending(x => x.iltId).ToList();
            return View(iletisimFormu);
        }
        public ActionResult iletisimDetay(int id)
        {
            var cs = db.iletisimFormuSet.Where(x => x.iltId == id).FirstOrDefault();
            return View(cs);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult iletisimFormSil(int id)
        {
            var cs = db.iletisimFormuSet.Where(x => x.iltId == id).FirstOrDefault();
            if (cs == null)
            {
                return HttpNotFound();
            }
            db.iletisimFormuSet.Remove(cs);
            db.SaveChanges();
            // Returns to the contact-form list, not to Index.
            return RedirectToAction("/iletisimFormu");
        }
        #endregion
    }
}
