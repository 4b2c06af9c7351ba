/*
 * Carries the values AccountController passes to PasswordResetMailer: user name, new password,
 * subject and recipient address.
 */
namespace LorviVik.Mailers.Models
{
    public class MailerModel
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string FromEmail { get; set; }
        public string Subject { get; set; }
        public string ToEmail { get; set; }
    }
}
