/*
 * Registers the SecurityGuard area, which routes SecurityGuard/{controller}/{action}/{id} URLs to
 * its controllers.
 */
using System.Web.Mvc;

namespace LorviVik.Areas.SecurityGuard
{
    public class SecurityGuardAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get { return "SecurityGuard"; }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // The route has no controller default, so a bare SecurityGuard/ URL does not match it.
            context.MapRoute("SecurityGuard_default", "SecurityGuard/{controller}/{action}/{id}", new { action = "Index", id = UrlParameter.Optional });
        }
    }
}
