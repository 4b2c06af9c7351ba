/*
 * Serves the admin pages that list, create, edit, delete and reorder content rows in BilgiSet, and
 * that manage KategoriSet categories. All actions share one LorviVikEntities context held by the
 * controller. Content rows are grouped by a TabloKodu string. The list actions filter on it, and
 * every write action maps it back to the matching list action to pick its redirect target. New
 * rows get a Siralama one past the current maximum in their group. IcerikSirala later rewrites
 * that order from a posted comma-separated list of ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using LorviVik.Models;
namespace LorviVik.Areas.Yonetim.Controllers
{
   /// <summary>
   /// Every action in the controller requires the caller to be in either the Administrator or the
   /// SecurityGuard role.
   /// </summary>
   [Authorize(Roles = "Administrator,SecurityGuard")]
    public class IcerikController : Controller
    {
        /// <summary>
        /// The one context used by every action, so entities loaded, added or attached in an action
        /// are tracked here until SaveChanges.
        /// </summary>
        LorviVikEntities db = new LorviVikEntities();
        //---------------------------------------------------------------------------------HABERLER
        public ActionResult Haberler()
        {
            // Newest first by IcerikId; the same pattern is repeated below for the "Hz", "Bb" and
            // "Ss" codes.
            var girdiler = db.BilgiSet.Where(x => x.TabloKodu == "Ha").OrderByDescending(x => x.IcerikId).ToList();
            return View(girdiler);
        }
        //---------------------------------------------------------------------------------HIZMETLER
        public ActionResult Hizmetler()
        {
            var girdiler = db.BilgiSet.Where(x => x.TabloKodu == "Hz").OrderByDescending(x => x.IcerikId).ToList();
            return View(girdiler);
        }
        //---------------------------------------------------------------------------------Bilgi
        public ActionResult Bilgi()
        {
            var girdiler = db.BilgiSet.Where(x => x.TabloKodu == "Bb").OrderByDescending(x => x.IcerikId).ToList();
            return View(girdiler);
        }
        //---------------------------------------------------------------------------------SSS
        public ActionResult SSS()
        {
            var girdiler = db.BilgiSet.Where(x => x.TabloKodu == "Ss").OrderByDescending(x => x.IcerikId).ToList();
            return View(girdiler);
        }
        //---------------------------------------------------------------------------------Kategori
        #region Kategori
        public ActionResult Kategori()
        {
            // Categories are listed newest first by KategoriId, with no filtering.
            var girdiler = db.KategoriSet.OrderByDescending(x => x.KategoriId).ToList();
            return View(girdiler);
        }
        //----------------------------------------------------Ekle
        public ActionResult KategoriEkle()
        {
            return View();
        }
        [HttpPost]
        public ActionResult KategoriEkle(KategoriSet ak, FormCollection collection)
        {
            try
            {
                // The model-bound category is inserted as posted; any database error is caught
                // below and shown on the same form.
                db.KategoriSet.Add(ak);
                db.SaveChanges();
                return RedirectToAction("/Kategori");
            }
            catch (Exception e)
            {
                // GetBaseException surfaces the innermost error message, which is usually the
                // database's own text rather than the outer wrapper's.
                ModelState.AddModelError("", e.GetBaseException().Message);
                return View(ak);
            }
        }
        //----------------------------------------------------Duzenle
        public ActionResult KategoriDuzenle(int hbrid)
        {
            // Returns a null model to the view when no category has this id.
            var kayit = db.KategoriSet.Where(x => x.KategoriId == hbrid).FirstOrDefault();
            return View(kayit);
        }
        [HttpPost]
        public ActionResult KategoriDuzenle(int KategoriId, KategoriSet ak, FormCollection collection)
        {
            try
            {
                // Attaching as Modified writes every mapped column from the posted values, so the
                // form must post every field, including the key.
                db.Entry(ak).State = EntityState.Modified;
                db.SaveChanges();
                return RedirectToAction("/Kategori");
            }
            catch (Exception e)
            {
                ModelState.AddModelError("", e.GetBaseException().Message);
                return View(ak);
            }
        }
        //----------------------------------------------------Sil
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult KategoriSil(int hbrid)
        {
            // Counts content rows still pointing at this category; deletion goes ahead only when
            // that count is zero.
            var baglikontrol = db.BilgiSet.Where(x => x.KategoriId == hbrid).ToList().Count();
            // When rows still reference the category, nothing is removed and the user is
            // redirected to the list with no message. For example, two linked rows give a count of
            // 2, and the category stays.
            if (baglikontrol == 0)
            {
                var kayit = db.KategoriSet.Where(x => x.KategoriId == hbrid).FirstOrDefault();
                if (kayit == null)
                {
                    return HttpNotFound();
                }

                db.KategoriSet.Remove(kayit);
                db.SaveChanges();
            }

            return RedirectToAction("/Kategori");
        }
        #endregion
        //---------------------------------------------------------------------------------Ekle
        public ActionResult IcerikEkle()
        {
            // The dropdown source is stored under the same key as the KategoriId property so the
            // view's helper binds the selection to the model.
            ViewBag.KategoriId = new SelectList(db.KategoriSet, "KategoriId", "KategoriAd");
            return View();
        }
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult IcerikEkle(BilgiSet ak, FormCollection collection)
        {
            try
            {
                // Defaults to 1 when no BilgiKategoriSet row has the posted TabloKodu; otherwise
                // it takes the BilgiKategoriId of the first matching row.
                int bilgikategoriId = 1;
                var kategorigetir = db.BilgiKategoriSet.Where(x => x.TabloKodu == ak.TabloKodu).ToList().Take(1);
                if (kategorigetir.Count() != 0)
                {
                    foreach (var item in kategorigetir)
                    {
                        bilgikategoriId = item.BilgiKategoriId;
                    }
                }
                string yonlendir = "/Index";

                // "Hz" rows keep their posted category and are numbered within that category,
                // while every other code is numbered across its whole TabloKodu group.
                if (ak.TabloKodu == "Hz")
                {
                    var oncelik = db.BilgiSet.Where(x => x.TabloKodu == ak.TabloKodu).Where(x => x.KategoriId == ak.KategoriId).OrderByDescending(x => x.IcerikId).ToList();

                    int sira2 = 1;
                    if (oncelik.Count() != 0)
                    {
                        // The next position is one past the highest existing Siralama in scope.
                        // For example, existing values 3 and 7 give 8, and an empty group keeps 1.
                        sira2 = Convert.ToInt32(oncelik.Max(x => x.Siralama)) + 1;

                    }

                    ak.Siralama = sira2;
                    ak.EtkinlikSaat = ak.EtkinlikSaat;
                    ak.EtkinlikMekan = ak.EtkinlikMekan;
                    ak.GenelKategoriId = 1;
                    ak.DilTurId = 1;
                    ak.BilgiKategoriId = bilgikategoriId;
                    // IcerikKod comes from Extension.UrunKodUret. IcerikSil later matches it
                    // against other rows and against ResimSet images.
                    ak.IcerikKod = Extension.UrunKodUret();
                    ak.EklemeTarih = DateTime.Now;
                    ak.TabloKodu = ak.TabloKodu;
                    ak.KategoriId = ak.KategoriId;

                    // For "Hz" rows a missing EtkinlikTarihi falls back to the insertion time set
                    // just above, so the value is never stored empty.
                    if (ak.EtkinlikTarihi != null)
                    {
                        ak.EtkinlikTarihi = ak.EtkinlikTarihi;

                    }
                    else
                    {
                        ak.EtkinlikTarihi = ak.EklemeTarih;

                    }

                    db.BilgiSet.Add(ak);
                    db.SaveChanges();
                }
                else
                {
                    var oncelik = db.BilgiSet.Where(x => x.TabloKodu == ak.TabloKodu).OrderByDescending(x => x.IcerikId).ToList();

                    int sira2 = 1;
                    if (oncelik.Count() != 0)
                    {
                        sira2 = Convert.ToInt32(oncelik.Max(x => x.Siralama)) + 1;
                    }
                  
                    ak.Siralama         = sira2;
                    ak.GenelKategoriId  = 1;
                    ak.DilTurId         = 1;
                    ak.BilgiKategoriId  = bilgikategoriId;
                    // Non-"Hz" rows never keep a category: KategoriId is forced to 0 and the event
                    // date to the current time.
                    ak.KategoriId       = 0;
                    ak.IcerikKod        = Extension.UrunKodUret();
                    ak.EklemeTarih      = DateTime.Now;
                    ak.EtkinlikTarihi   = DateTime.Now;
                    ak.TabloKodu = ak.TabloKodu;

                    db.BilgiSet.Add(ak);
                    db.SaveChanges();
                }
                // Maps the code to its list action. An unrecognised code leaves the "/Index"
                // default in place. The same mapping is repeated in the edit, delete and sort
                // actions.
                if (ak.TabloKodu == "Ha")
                {
                    yonlendir = "/Haberler";
                }
                else if (ak.TabloKodu == "Hz")
                {
                    yonlendir = "Hizmetler";
                }
                else if (ak.TabloKodu == "Bb")
                {
                    yonlendir = "Bilgi";
                }
                else if (ak.TabloKodu == "Ss")
                {
                    yonlendir = "SSS";
                }
                return RedirectToAction(yonlendir);
            }
            catch (Exception e)
            {
                ModelState.AddModelError("", e.GetBaseException().Message);
                // The dropdown is rebuilt because ViewBag does not survive to the redisplayed
                // form.
                ViewBag.KategoriId = new SelectList(db.KategoriSet, "KategoriId", "KategoriAd");
                return View(ak);
            }
        }
        //---------------------------------------------------------------------------------Duzenle
        public ActionResult IcerikDuzenle(int hbrid)
        {
            ViewBag.KategoriId = new SelectList(db.KategoriSet, "KategoriId", "KategoriAd");
            // A null model reaches the view when the id does not exist.
            var hkh = db.BilgiSet.Where(x => x.IcerikId == hbrid).FirstOrDefault();
            return View(hkh);
        }
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult IcerikDuzenle(BilgiSet ak, int IcerikId, FormCollection collection)
        {
            try
            {
                // As with categories, the posted object replaces all stored columns. IcerikKod,
                // TabloKodu, Siralama and the dates therefore have to round-trip through the form.
                db.Entry(ak).State = EntityState.Modified;
                db.SaveChanges();
                string yonlendir = "/Index";


                if (ak.TabloKodu == "Ha")
                {
                    yonlendir = "/Haberler";
                }
                else if (ak.TabloKodu == "Hz")
                {
                    yonlendir = "Hizmetler";
                }
                else if (ak.TabloKodu == "Bb")
                {
                    yonlendir = "Bilgi";
                }
                else if (ak.TabloKodu == "Ss")
                {
                    yonlendir = "SSS";
                }
                return RedirectToAction(yonlendir);
            }
            catch (Exception e)
            {
                ModelState.AddModelError("", e.GetBaseException().Message);
                ViewBag.KategoriId = new SelectList(db.KategoriSet, "KategoriId", "KategoriAd");
                // On failure the view is refilled from the stored row, not the posted one, so the
                // user's unsaved edits are not shown again.
                var hkh = db.BilgiSet.Where(x => x.IcerikId == IcerikId).FirstOrDefault();
                return View(hkh);
            }
        }
        //---------------------------------------------------------------------------------Sil
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult IcerikSil(int hbrid)
        {
            var hkh = db.BilgiSet.Where(x => x.IcerikId == hbrid).FirstOrDefault();
            if (hkh == null)
            {
                return HttpNotFound();
            }
            // Other rows may share this IcerikKod. Images are tied to the code rather than the
            // row, so they are kept while any other row still uses the code.
            var hgdelete = db.BilgiSet.Where(x => x.IcerikId != hbrid).Where(x => x.IcerikKod == hkh.IcerikKod);
            if (hgdelete.ToList().Count() == 0)
            {
                // Only images whose IcerikKod and TabloKodu both match the deleted row are
                // removed, each from both the Buyuk and Kucuk upload folders before its database
                // row goes.
                var fotoarama = db.ResimSet.Where(x => x.IcerikKod == hkh.IcerikKod).Where(x => x.TabloKodu == hkh.TabloKodu);
                foreach (var item in fotoarama.ToList())
                {
                    var forkaldir = db.ResimSet.Where(x => x.ResimId == item.ResimId).FirstOrDefault();
                    Extension.FileDelete(forkaldir.ResimLink, "~/Content/Upload/Resim/Buyuk/");
                    Extension.FileDelete(forkaldir.ResimLink, "~/Content/Upload/Resim/Kucuk/");
                    db.ResimSet.Remove(forkaldir);
                    db.SaveChanges();
                }
            }
            // The row is removed only after its images are handled. The in-memory hkh is still
            // readable afterwards, so its TabloKodu can pick the redirect.
            db.BilgiSet.Remove(hkh);
            db.SaveChanges();
            string yonlendir = "/Index";


            if (hkh.TabloKodu == "Ha")
            {
                yonlendir = "/Haberler";
            }
            else if (hkh.TabloKodu == "Hz")
            {
                yonlendir = "Hizmetler";
            }
            else if (hkh.TabloKodu == "Bb")
            {
                yonlendir = "Bilgi";
            }
            else if (hkh.TabloKodu == "Ss")
            {
                yonlendir = "SSS";
            }
            return RedirectToAction(yonlendir);
        }
        //---------------------------------------------------------------------------------Sirala
        public ActionResult IcerikSirala()
        {
            return View();
        }
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult IcerikSirala(UrunSiralama ak, string UrunKodu, FormCollection collection)
        {
            // UrunKodu is a comma-separated list of IcerikId values in the wanted order. Input
            // without a comma takes the else branch, so a single id is never reordered.
            if (UrunKodu != null && UrunKodu.Contains(","))
            {
                UrunKodu = UrunKodu.Trim();
                // All spaces are stripped and one trailing comma dropped. For example, " 12, 5,9,"
                // becomes "12,5,9".
                UrunKodu = UrunKodu.Replace(" ", "");
                if (UrunKodu.EndsWith(","))
                {
                    UrunKodu = UrunKodu.Remove(UrunKodu.Length - 1, 1);
                }
                string[] tokenler = UrunKodu.Split(',');
                int sira = 1;
                // Positions start at 1 and advance only for non-empty tokens. "12,5,9" gives
                // Siralama 1, 2 and 3, and "12,,5" gives 12 the value 1 and 5 the value 2.
                for (int tokensira = 0; tokensira < tokenler.Length; tokensira++)
                {
                    var gelen = tokenler[tokensira];
                    if (gelen != null && gelen != "")
                    {
                        int deger = Convert.ToInt32(gelen);
                        var al = db.BilgiSet.Where(gn => gn.IcerikId == deger).FirstOrDefault();
                        al.IcerikBaslik = al.IcerikBaslik;
                        al.BilgiKategoriId = al.BilgiKategoriId;
                        al.DilTurId = al.DilTurId;
                        al.EklemeTarih = al.EklemeTarih;
                        al.EtkinlikMekan = al.EtkinlikMekan;
                        al.EtkinlikSaat = al.EtkinlikSaat;
                        al.EtkinlikTarihi = al.EtkinlikTarihi;
                        al.GenelKategoriId = al.GenelKategoriId;
                        al.IcerikBitisTarih = al.IcerikBitisTarih;
                        al.IcerikDetay = al.IcerikDetay;
                        al.IcerikId = al.IcerikId;
                        al.TabloKodu = al.TabloKodu;
                        al.IcerikKod = al.IcerikKod;
                        al.IcerikOzet = al.IcerikOzet;
                        al.IcerikTarih = al.IcerikTarih;
                        al.KategoriId = al.KategoriId;
                        al.MetaTagi = al.MetaTagi;
                        // Only Siralama receives a new value; the surrounding assignments write
                        // each property back to itself.
                        al.Siralama = sira;
                        al.YayinDurum = al.YayinDurum;

                        // Each row is saved as soon as its position is set, so rows reached before
                        // a failing token keep their new order.
                        db.SaveChanges();
                        sira++;
                    }
                }
                // The redirect target comes from the TabloKodu of the first listed row. A list is
                // therefore expected to hold rows of a single group.
                int tkodu = Convert.ToInt32(tokenler[0]);
                var tablokodu = db.BilgiSet.Where(x => x.IcerikId == tkodu).FirstOrDefault();

                string yonlendir = "/Index";
                

                if (tablokodu.TabloKodu == "Ha")
                {
                    yonlendir = "/Haberler";
                }
                else if (tablokodu.TabloKodu == "Hz")
                {
                    yonlendir = "/Hizmetler";
                }
                else if (tablokodu.TabloKodu == "Bb")
                {
                    yonlendir = "/Bilgi";
                }
                else if (tablokodu.TabloKodu == "Ss")
                {
                    yonlendir = "/SSS";
                }
                return RedirectToAction(yonlendir);
            }
            else
            {
                // Sends the user back to the sort page with a route id of 1 when the posted list
                // has no comma or is null.
                return RedirectToAction("IcerikSirala", "Icerik", new
                {
                    id = 1
                });
            }
        }

       
    }
}
