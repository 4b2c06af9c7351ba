/*
 * Renders the Index view for this page with no model.
 */
namespace LorviVik.Controllers
{
    public class Bursa_Sytavio_Yetkili_ServisController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
}
