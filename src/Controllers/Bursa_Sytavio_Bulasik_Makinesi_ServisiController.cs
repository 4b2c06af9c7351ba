/*
 * Serves a single page: its Index view, rendered without a model.
 */
namespace LorviVik.Controllers
{
    public class Bursa_Sytavio_Bulasik_Makinesi_ServisiController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
}
