/*
 * Shows BilgiSet content. Index pages the records with BilgiKategoriId 3, newest IcerikId first,
 * seven to a page. Detay shows one published record and sends every other case to the Hata page.
 */
using System.Linq;
using PagedList;

namespace LorviVik.Controllers
{
    public class LorviVikController : System.Web.Mvc.Controller
    {
        private Models.LorviVikEntities db = new Models.LorviVikEntities();

        public System.Web.Mvc.ActionResult Index(int? page)
        {
            // ToList loads all matching rows, so paging happens in memory.
            var bilgiler = db.BilgiSet.Where(x => x.BilgiKategoriId == 3).OrderByDescending(x => x.IcerikId).ToList();
            int pageNumber = page ?? 1;
            // Page 2, for example, skips 7 records and holds records 8 to 14.
            IPagedList<Models.BilgiSet> onePageOfProducts = bilgiler.ToPagedList(pageNumber, 7);
            ViewBag.OnePageOfProducts = onePageOfProducts;
            return View();
        }

        public System.Web.Mvc.ActionResult Detay(int id = 0)
        {
            // A request without an id binds the default 0 and skips the query.
            if (id != 0)
            {
                var bilgi = db.BilgiSet.Where(x => x.IcerikId == id).Where(x => x.YayinDurum == true).FirstOrDefault();
                if (bilgi != null)
                {
                    return View(bilgi);
                }
                return RedirectToAction("index", "Hata");
            }
            return RedirectToAction("index", "Hata");
        }

        public System.Web.Mvc.ActionResult LorviVik_Nilufer_Servis()
        {
            return View();
        }

        public System.Web.Mvc.ActionResult Sidebar()
        {
            return PartialView();
        }
    }
}
