/*
 * Contract for building the password reset email from a MailerModel.
 */
using Mvc.Mailer;
using LorviVik.Mailers.Models;

namespace LorviVik.Mailers
{
    public interface IPasswordResetMailer
    {
        MvcMailMessage PasswordReset(MailerModel model);
    }
}
