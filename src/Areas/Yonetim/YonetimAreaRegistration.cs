/*
 * Registers the Yonetim area, which routes Yonetim/{controller}/{action}/{id} URLs to its
 * controllers, with the action defaulting to Index.
 */
using System.Web.Mvc;

namespace LorviVik.Areas.Yonetim
{
    public class YonetimAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get { return "Yonetim"; }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // The controller segment is required, so a bare Yonetim/ URL does not match.
            context.MapRoute("Yonetim_default", "Yonetim/{controller}/{action}/{id}", new { action = "Index", id = UrlParameter.Optional });
        }
    }
}
