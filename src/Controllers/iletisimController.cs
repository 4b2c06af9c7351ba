/*
 * Handles the contact form. A POST mails the submission over SMTP to the configured address, then
 * saves it with the client IP to iletisimFormuSet whether or not the mail went out. Both outcomes
 * come back to the same view as a ModelState error under _HATA.
 */
namespace LorviVik.Controllers
{
    public class iletisimController : System.Web.Mvc.Controller
    {
        private Models.LorviVikEntities db = new Models.LorviVikEntities();

        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }

        [System.Web.Mvc.HttpPost()]
        public System.Web.Mvc.ActionResult Index(Models.iletisimFormuSet iletisimFormu, System.Web.Mvc.FormCollection collection)
        {
            // This is set first so the mail body and the saved row carry the same time.
            iletisimFormu.eklemetarihi = System.DateTime.Now;
            try
            {
                // User fields are HTML-encoded before they go into the HTML body.
                string body = "<body bgcolor='#F1f1f1' width='100%'  leftmargin='0' topmargin='0' marginwidth='0' marginheight='0'> <table width='1000' height='400' border='0' align='left' cellpadding='0' cellspacing='0' id='Table_01' bgcolor='#fff'><tr><td colspan='2' style='background-color:#fff ; width:677px; height:251px;  padding:25px;'><p><span style='color:#00457e;font-size:14px; font-family:Arial, Helvetica, sans-serif; line-height:1.4em;  text-align:left'/> İletişim Formundan Gelen Mail<p>Gönderen :" + System.Net.WebUtility.HtmlEncode(iletisimFormu.iltad) + " " + System.Net.WebUtility.HtmlEncode(iletisimFormu.iltsoyad) + "<br/>Tarihi :" + iletisimFormu.eklemetarihi.ToString() + "<br />  Maili :" + System.Net.WebUtility.HtmlEncode(iletisimFormu.iltmail) + "<br />  Telefonu:" + System.Net.WebUtility.HtmlEncode(iletisimFormu.ilttel) + "<br />  Mesaj :" + System.Net.WebUtility.HtmlEncode(iletisimFormu.iltmesaj) + "<br/>  </p><p><span style='color:#00457e;font-size:14px; font-family:Arial, Helvetica, sans-serif'><strong>Bilginize Sunarız...</strong></span> <br /> <span style='color:#f5af00;font-size:14px; font-family:Arial, Helvetica, sans-serif'><strong>www.webagency.example</strong></span> </p><p></p> <br /><p></p> <br /></td><td>&nbsp;</td></tr> </table></body>";
                string subject = "İletişim Formu /" + iletisimFormu.iltkonu;
                string host = System.Configuration.ConfigurationManager.AppSettings["sunucu"];
                // The same address is used as both sender and recipient, so the message goes to
                // the site's own mailbox.
                string email = SecurityGuard.Core.ConfigSettings.SecurityGuardEmailFrom;
                string password = System.Configuration.ConfigurationManager.AppSettings["password"];
                using (var smtp = new System.Net.Mail.SmtpClient())
                using (var mail = new System.Net.Mail.MailMessage())
                {
                    mail.To.Add(email);
                    mail.From = new System.Net.Mail.MailAddress(email);
                    mail.Subject = subject;
                    mail.IsBodyHtml = true;
                    mail.Body = body;
                    smtp.Credentials = new System.Net.NetworkCredential(email, password);
                    // A non-numeric port throws FormatException and a missing one gives 0, which
                    // the Port setter rejects, so either case ends in the catch.
                    smtp.Port = System.Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["port"]);
                    smtp.Host = host;
                    smtp.EnableSsl = false;
                    smtp.Send(mail);
                }
                string mesaj = "Mesajınız Tarafımıza İletilmiştir.Size En Kısa Sürede Dönüş Yapılacaktır.";
                // Success is also added as a model error, so the view shows it where a failure
                // message would appear.
                ModelState.AddModelError("_HATA", mesaj);
            }
            catch
            {
                // Every exception from configuration, connection or sending lands here.
                string hata = "Sistemimizde Bir Arıza Oluştu. lütfen Daha Sonra Tekrar Deneyiniz.";
                ModelState.AddModelError("_HATA", hata);
            }
            // This runs after the try, so the row is saved even when the mail fails; exceptions
            // from here on are not caught.
            iletisimFormu.IP = HttpContext.Request.ServerVariables["Remote_Addr"].ToString();
            iletisimFormu.DilTurId = 1;
            db.iletisimFormuSet.Add(iletisimFormu);
            db.SaveChanges();
            return View();
        }
    }
}
