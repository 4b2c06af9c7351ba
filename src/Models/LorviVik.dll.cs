using System.Linq;
using PagedList;

namespace LorviVik.Models
{
    public class UrunSet
    {
        public int IcerikId { get; set; }
        public int? KategoriId { get; set; }
        public long IcerikKod { get; set; }
        public string IcerikBaslik_tr { get; set; }
        public string IcerikOzet_tr { get; set; }
        public string IcerikBaslik_en { get; set; }
        public string IcerikOzet_en { get; set; }
        public string IcerikBaslik_ar { get; set; }
        public string IcerikOzet_ar { get; set; }
        public string IcerikBaslik_fr { get; set; }
        public string IcerikOzet_fr { get; set; }
        public System.DateTime? EklemeTarih { get; set; }
        public System.DateTime? IcerikTarih { get; set; }
        public bool YayinDurum { get; set; }
        public bool Onecikan { get; set; }
        public string TabloKodu { get; set; }
        public string MetaTagi { get; set; }
        public int? GenelKategoriId { get; set; }
        public int? Siralama { get; set; }

        public virtual UrunKategoriSet UrunKategoriSet { get; set; }
    }
    public class UrunSiralama{
        public string UrunKodu { get; set; }
    }
    public class VideoSet
    {
        public int VideoId { get; set; }
        public int? icerikId { get; set; }
        public long IcerikKod { get; set; }
        public string TabloKodu { get; set; }
        public long VideoKodu { get; set; }
        public string VideoAd { get; set; }
        public string VideoAden { get; set; }
        public string VideoAdru { get; set; }
        public string VideoAdar { get; set; }
        public string VideoLink { get; set; }
        public string VideoEmbedKod { get; set; }
        public bool YayinDurumu { get; set; }
        public bool Popularite { get; set; }
        public bool YeniVideoDurum { get; set; }
        public System.DateTime? EklemeTarihi { get; set; }
    }
}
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
                    TempData.Clear();
                }
            }
            else if (filterContext.Result is System.Web.Mvc.ViewResult && TempData.ContainsKey("_MODELSTATE"))
            {
                foreach (var s in TempData["_MODELSTATE"] as System.Web.Mvc.ModelStateDictionary)
                {
                    if (!ModelState.ContainsKey(s.Key))
                    {
                        ModelState.Add(s);
                    }
                }
            }
            base.OnActionExecuted(filterContext);
        }
    }
    public class BlogController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }

        public System.Web.Mvc.ActionResult Details(int id)
        {
            return View();
        }

        public System.Web.Mvc.ActionResult Create()
        {
            return View();
        }

        [System.Web.Mvc.HttpPost()]
        public System.Web.Mvc.ActionResult Create(System.Web.Mvc.FormCollection collection)
        {
            try
            {
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }

        public System.Web.Mvc.ActionResult Edit(int id)
        {
            return View();
        }

        [System.Web.Mvc.HttpPost()]
        public System.Web.Mvc.ActionResult Edit(int id, System.Web.Mvc.FormCollection collection)
        {
            try
            {
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }

        public System.Web.Mvc.ActionResult Delete(int id)
        {
            return View();
        }

        [System.Web.Mvc.HttpPost()]
        public System.Web.Mvc.ActionResult Delete(int id, System.Web.Mvc.FormCollection collection)
        {
            try
            {
                return RedirectToAction("Index");
            }
            catch
            {
                return View();
            }
        }
    }
    public class BursaSytavioController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }

        public System.Web.Mvc.ActionResult Ankastre_Servisi()
        {
            return View();
        }
    }
    public class BursaServisController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
    public class Bursa_Sytavio_Ankastre_ServisiController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
    public class Bursa_Sytavio_Bulasik_Makinesi_ServisiController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
    public class Bursa_Sytavio_Buzdolabi_ServisiController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
    public class Bursa_Sytavio_Camasir_Makinesi_ServisiController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
    public class Bursa_Sytavio_Klima_ServisiController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
    public class Bursa_Sytavio_ServisController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
    public class Bursa_Sytavio_Teknik_ServisController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
    public class Bursa_Sytavio_Yetkili_ServisController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
    public class LorviVikController : System.Web.Mvc.Controller
    {
        private Models.LorviVikEntities db = new Models.LorviVikEntities();

        public object Index(int? page)
        {
            var bilgiler = db.BilgiSet.Where(x => x.BilgiKategoriId == 3).OrderByDescending(x => x.IcerikId).ToList();
            int pageNumber = page ?? 1;
            IPagedList<Models.BilgiSet> onePageOfProducts = bilgiler.ToPagedList(pageNumber, 7);
            ViewBag.OnePageOfProducts = onePageOfProducts;
            return View();
        }

        public System.Web.Mvc.ActionResult Detay(int id = 0)
        {
            if (id != 0)
            {
                var bilgi = db.BilgiSet.Where(x => x.IcerikId == id).Where(x => x.YayinDurum == true).FirstOrDefault();
                if (bilgi != null)
                {
                    return View(bilgi);
                }
                return RedirectToAction("index", "Hata");
            }
            return RedirectToAction("index", "Hata");
        }

        public System.Web.Mvc.ActionResult LorviVik_Nilufer_Servis()
        {
            return View();
        }

        public System.Web.Mvc.ActionResult Sidebar()
        {
            return PartialView();
        }
    }
    public class HomeController : System.Web.Mvc.Controller
    {
        private Models.LorviVikEntities db = new Models.LorviVikEntities();

        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }

        public System.Web.Mvc.ActionResult Details(string id)
        {
            id = "dede";
            return View();
        }
    }
    public class iletisimController : System.Web.Mvc.Controller
    {
        private Models.LorviVikEntities db = new Models.LorviVikEntities();

        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }

        [System.Web.Mvc.HttpPost()]
        public System.Web.Mvc.ActionResult Index(Models.iletisimFormuSet sak, System.Web.Mvc.FormCollection collection)
        {
            int.TryParse(sak.IP, out _);
            sak.eklemetarihi = System.DateTime.Now;
            try
            {
                string body = "<body bgcolor='#F1f1f1' width='100%'  leftmargin='0' topmargin='0' marginwidth='0' marginheight='0'> <table width='1000' height='400' border='0' align='left' cellpadding='0' cellspacing='0' id='Table_01' bgcolor='#fff'><tr><td colspan='2' style='background-color:#fff ; width:677px; height:251px;  padding:25px;'><p><span style='color:#00457e;font-size:14px; font-family:Arial, Helvetica, sans-serif; line-height:1.4em;  text-align:left'/> İletişim Formundan Gelen Mail<p>Gönderen :" + System.Net.WebUtility.HtmlEncode(sak.iltad) + " " + System.Net.WebUtility.HtmlEncode(sak.iltsoyad) + "<br/>Tarihi :" + sak.eklemetarihi.ToString() + "<br />  Maili :" + System.Net.WebUtility.HtmlEncode(sak.iltmail) + "<br />  Telefonu:" + System.Net.WebUtility.HtmlEncode(sak.ilttel) + "<br />  Mesaj :" + System.Net.WebUtility.HtmlEncode(sak.iltmesaj) + "<br/>  </p><p><span style='color:#00457e;font-size:14px; font-family:Arial, Helvetica, sans-serif'><strong>Bilginize Sunarız...</strong></span> <br /> <span style='color:#f5af00;font-size:14px; font-family:Arial, Helvetica, sans-serif'><strong>www.webagency.example</strong></span> </p><p></p> <br /><p></p> <br /></td><td>&nbsp;</td></tr> </table></body>";
                string subject = "İletişim Formu /" + sak.iltkonu;
                string host = System.Configuration.ConfigurationManager.AppSettings["sunucu"];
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
                    smtp.Port = System.Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["port"]);
                    smtp.Host = host;
                    smtp.EnableSsl = false;
                    smtp.Send(mail);
                }
                string mesaj = "Mesajınız Tarafımıza İletilmiştir.Size En Kısa Sürede Dönüş Yapılacaktır.";
                ModelState.AddModelError("_HATA", mesaj);
            }
            catch
            {
                string hata = "Sistemimizde Bir Arıza Oluştu. lütfen Daha Sonra Tekrar Deneyiniz.";
                ModelState.AddModelError("_HATA", hata);
            }
            sak.IP = HttpContext.Request.ServerVariables["Remote_Addr"].ToString();
            sak.DilTurId = 1;
            db.iletisimFormuSet.Add(sak);
            db.SaveChanges();
            return View();
        }
    }
    public class KurumsalController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
    public class Nilufer_Sytavio_Ankastre_ServisiController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
    public class Nilufer_Sytavio_Bulasik_Makinesi_ServisiController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
    public class Nilufer_Sytavio_Buzdolabi_ServisiController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
    public class Nilufer_Sytavio_Camasir_Makinesi_ServisiController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
    public class Nilufer_Sytavio_Klima_ServisiController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
    public class Nilufer_Sytavio_ServisController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
    public class Nilufer_Sytavio_Yetkili_ServisController : System.Web.Mvc.Controller
    {
        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }
    }
    public class ServisHizmetleriController : System.Web.Mvc.Controller
    {
        private Models.LorviVikEntities db = new Models.LorviVikEntities();

        public System.Web.Mvc.ActionResult Index()
        {
            return View();
        }

        public System.Web.Mvc.ActionResult ServisDetaylari()
        {
            return View();
        }

        public System.Web.Mvc.ActionResult ServisDetayi(int id = 0)
        {
            if (id != 0)
            {
                var bilgi = db.BilgiSet.Where(x => x.IcerikId == id).Where(x => x.YayinDurum == true).FirstOrDefault();
                if (bilgi != null)
                {
                    return View(bilgi);
                }
                return RedirectToAction("index", "Hata");
            }
            return RedirectToAction("index", "Hata");
        }

        public System.Web.Mvc.ActionResult MusteriGorusleri()
        {
            return View();
        }
    }
}
