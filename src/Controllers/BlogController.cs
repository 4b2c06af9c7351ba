/*
 * Blog list, details, create, edit and delete pages. Each GET renders its view without a model,
 * and each POST redirects to Index.
 */
namespace LorviVik.Controllers
{
    public class BlogController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }

        public System.Web.Mvc.ActionResult Details(int id)
        {
            return View();
        }

        public System.Web.Mvc.ActionResult Create()
        {
            return View();
        }

        /// <summary>
        /// HttpPost sends form submissions here, while the parameterless Create answers GET
        /// requests.
        /// </summary>
        [System.Web.Mvc.HttpPost()]
        public System.Web.Mvc.ActionResult Create(System.Web.Mvc.FormCollection collection)
        {
            try
            {
                // Redirecting after a post means a browser refresh reloads Index instead of
                // resubmitting the form.
                return RedirectToAction("Index");
            }
            catch
            {
                // If anything in the try throws, the form view is shown again in the same request.
                return View();
            }
        }

        public System.Web.Mvc.ActionResult Edit(int id)
        {
            return View();
        }

        [System.Web.Mvc.HttpPost()]
        public System.Web.Mvc.ActionResult Edit(int id, System.Web.Mvc.FormCollection collection)
        {
            try
            {
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }

        public System.Web.Mvc.ActionResult Delete(int id)
        {
            return View();
        }

        [System.Web.Mvc.HttpPost()]
        public System.Web.Mvc.ActionResult Delete(int id, System.Web.Mvc.FormCollection collection)
        {
            try
            {
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }
    }
}
