using System.Web.Mvc;
using System.Web.Security;

namespace LorviVik.Controllers
{
    public class AccountController : Controller
    {
        public ActionResult LogOn()
        {
            return View();
        }

        [HttpPost]
        public ActionResult LogOn(string UserName, string Password, string ReturnUrl)
        {
            if (Membership.ValidateUser(UserName, Password))
            {
                FormsAuthentication.SetAuthCookie(UserName, false);
                return Redirect(ReturnUrl ?? "~/");
            }
            ModelState.AddModelError("", "Kullanıcı adı veya şifre hatalı.");
            return View();
        }
    }
}
