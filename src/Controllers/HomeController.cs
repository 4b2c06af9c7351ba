/*
 * Serves the home page's Index and Details views without a model.
 */
namespace LorviVik.Controllers
{
    public class HomeController : System.Web.Mvc.Controller
    {
        /// <summary>
        /// A controller is created per request, so each request gets its own LorviVikEntities.
        /// </summary>
        private Models.LorviVikEntities db = new Models.LorviVikEntities();

        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }

        public System.Web.Mvc.ActionResult Details(string id)
        {
            id = "dede";
            return View();
        }
    }
}
