/*
 * Renders the page that LorviVik and ServisHizmetleri redirect to when a record is missing.
 */
namespace LorviVik.Controllers
{
    public class HataController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
}
