// Stand-in for the MvcMailer library, which NuGet does not serve here: a mailer renders its Razor
// view ~/Views/{mailer class}/{ViewName}.cshtml, inside MasterName, into the HTML body, and Send()
// hands the message to SmtpClient with web.config's mail settings.
using System;
using System.IO;
using System.Net.Mail;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace Mvc.Mailer
{
    public class MvcMailMessage : MailMessage
    {
        public string ViewName { get; set; }

        public void Send()
        {
            using (var smtp = new SmtpClient())
            {
                smtp.Send(this);
            }
        }
    }

    public class MailerBase : ControllerBase
    {
        public string MasterName { get; set; }

        public MvcMailMessage Populate(Action<MvcMailMessage> action)
        {
            var message = new MvcMailMessage();
            action(message);
            var route = new RouteData();
            route.Values["controller"] = GetType().Name;
            var context = new ControllerContext(new HttpContextWrapper(HttpContext.Current), route, this);
            var view = ViewEngines.Engines.FindView(context, message.ViewName, MasterName).View;
            using (var writer = new StringWriter())
            {
                view.Render(new ViewContext(context, view, ViewData, new TempDataDictionary(), writer), writer);
                message.Body = writer.ToString();
            }
            return message;
        }

        protected override void ExecuteCore() { }
    }
}
