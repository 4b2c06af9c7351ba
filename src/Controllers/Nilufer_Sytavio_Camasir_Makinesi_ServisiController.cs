/*
 * Renders the Index view of this page and passes it no model.
 */
namespace LorviVik.Controllers
{
    public class Nilufer_Sytavio_Camasir_Makinesi_ServisiController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
}
