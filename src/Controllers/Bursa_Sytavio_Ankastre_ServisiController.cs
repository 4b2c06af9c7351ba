/*
 * Renders this service page's Index view with no model or data.
 */
namespace LorviVik.Controllers
{
    public class Bursa_Sytavio_Ankastre_ServisiController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
}
