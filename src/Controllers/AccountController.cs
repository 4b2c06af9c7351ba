/*
 * Signs users in and resets passwords through the configured Membership provider. A valid login
 * sets a non-persistent forms-authentication cookie and redirects back. A reset replaces the
 * password with a generated one and mails it through PasswordResetMailer.
 */
using System.Web.Mvc;
using System.Web.Security;
using LorviVik.Mailers;
using LorviVik.Mailers.Models;
using SecurityGuard.Services;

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
                // With no ReturnUrl the user goes to the site root.
                return Redirect(ReturnUrl ?? "~/");
            }
            // The empty key ties the message to the whole form, not to one field.
            ModelState.AddModelError("", "Kullanıcı adı veya şifre hatalı.");
            return View();
        }

        public ActionResult ForgotPassword()
        {
            return View();
        }

        [HttpPost]
        public ActionResult ForgotPassword(string UserName)
        {
            var membershipService = new MembershipService(Membership.Provider);
            var user = membershipService.GetUser(UserName);
            if (user == null)
            {
                ModelState.AddModelError("UserName", "Bu kullanıcı adı bulunamadı.");
                return View();
            }
            // ResetPassword runs while the model is being built, so the stored password changes
            // before the mail is sent.
            new PasswordResetMailer().PasswordReset(new MailerModel
            {
                UserName = user.UserName,
                Password = membershipService.ResetPassword(user.UserName),
                Subject = "Şifre Sıfırlama",
                ToEmail = user.Email
            }).Send();
            ViewBag.Mesaj = "Yeni şifreniz e-posta adresinize gönderildi.";
            return View();
        }
    }
}
