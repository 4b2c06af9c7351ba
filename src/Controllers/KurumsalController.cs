/*
 * Renders the Kurumsal Index view with no model or data.
 */
namespace LorviVik.Controllers
{
    public class KurumsalController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
}
