/*
 * Renders the BursaServis Index view with no model or data access.
 */
namespace LorviVik.Controllers
{
    public class BursaServisController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
}
