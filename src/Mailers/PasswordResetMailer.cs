/*
 * Builds the password-reset mail with MvcMailer: the PasswordReset view rendered inside the
 * _Layout master as an HTML body, sent to the model's address.
 */
namespace LorviVik.Mailers
{
    public class PasswordResetMailer : global::Mvc.Mailer.MailerBase, IPasswordResetMailer
    {
        public PasswordResetMailer()
        {
            MasterName = "_Layout";
        }

        public virtual global::Mvc.Mailer.MvcMailMessage PasswordReset(Mailers.Models.MailerModel model)
        {
            // ViewBag is filled before Populate renders the view, which reads these values.
            ViewBag.UserName = model.UserName;
            ViewBag.Password = model.Password;
            return Populate(x =>
            {
                x.Subject = model.Subject;
                x.ViewName = "PasswordReset";
                x.To.Add(model.ToEmail);
                x.IsBodyHtml = true;
            });
        }
    }
}
