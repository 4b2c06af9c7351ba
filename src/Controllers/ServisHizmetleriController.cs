/*
 * Serves the service pages. ServisDetayi shows one published BilgiSet record by IcerikId and
 * redirects to the Hata page when the id is 0, unknown or unpublished.
 */
using System.Linq;

namespace LorviVik.Controllers
{
    public class ServisHizmetleriController : System.Web.Mvc.Controller
    {
        private Models.LorviVikEntities db = new Models.LorviVikEntities();

        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }

        public System.Web.Mvc.ActionResult ServisDetaylari()
        {
            return View();
        }

        public System.Web.Mvc.ActionResult ServisDetayi(int id = 0)
        {
            // Id 0, the default when the route gives none, never reaches the database.
            if (id != 0)
            {
                // FirstOrDefault gives null when no published record has this id.
                var bilgi = db.BilgiSet.Where(x => x.IcerikId == id).Where(x => x.YayinDurum == true).FirstOrDefault();
                if (bilgi != null)
                {
                    return View(bilgi);
                }
                return RedirectToAction("index", "Hata");
            }
            return RedirectToAction("index", "Hata");
        }

        public System.Web.Mvc.ActionResult MusteriGorusleri()
        {
            return View();
        }
    }
}
