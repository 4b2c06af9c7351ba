/*
 * Carries ModelState across a redirect through TempData. An action that ends in RedirectToRoute
 * stores its ModelState, and a later action that renders a view merges in the stored entries.
 */
namespace LorviVik.Controllers
{
    public class BaseController : System.Web.Mvc.Controller
    {
        protected override void OnActionExecuted(System.Web.Mvc.ActionExecutedContext filterContext)
        {
            if (filterContext.Result is System.Web.Mvc.RedirectToRouteResult)
            {
                try
                {
                    TempData["_MODELSTATE"] = ModelState;
                }
                catch (System.Exception)
                {
                    // On failure all of TempData is cleared, not just this entry.
                    TempData.Clear();
                }
            }
            else if (filterContext.Result is System.Web.Mvc.ViewResult && TempData.ContainsKey("_MODELSTATE"))
            {
                foreach (var s in TempData["_MODELSTATE"] as System.Web.Mvc.ModelStateDictionary)
                {
                    // Keys the current request already has keep their own entry.
                    if (!ModelState.ContainsKey(s.Key))
                    {
                        ModelState.Add(s);
                    }
                }
            }
            base.OnActionExecuted(filterContext);
        }
    }
}
