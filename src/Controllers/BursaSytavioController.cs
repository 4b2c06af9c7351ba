/*
 * Renders two views without a model: Index and Ankastre_Servisi, each named after its action.
 */
namespace LorviVik.Controllers
{
    public class BursaSytavioController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }

        public System.Web.Mvc.ActionResult Ankastre_Servisi()
        {
            return View();
        }
    }
}
