/*
 * Checks the access rule and counts of the user-administration dashboard, and the
 * forgotten-password flow, using fresh anonymous clients and the mail log.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static LorviVik.Tests.Site;

namespace LorviVik.Tests
{
    public class SecurityGuardTests
    {
        [Fact]
        public void DashboardCountsUsersAndRolesForTheSecurityGuardRoleOnly()
        {
            // REPLACE lets this setup run again and again. The stored hash is SHA2 of the user
            // name joined to the password, so the sign-in below sends only the part after the user
            // name.
            Sql("REPLACE INTO Users VALUES ('editor', 'editor@lorvivik.test', SHA2('editoryazar', 256), NULL); REPLACE INTO UsersInRoles VALUES ('editor', 'Administrator');");
            var editor = new Site();
            Location(editor.Post("/Account/LogOn", "UserName", "editor", "Password", "yazar"));
            // Being in the Administrator role is not enough; the dashboard sends this user to the
            // sign-in page.
            Assert.StartsWith("/Account/LogOn", Location(editor.Get("/SecurityGuard/Dashboard")));

            string page = new Site(signedIn: true).Text("/SecurityGuard/Dashboard");
            // The counts shown on the page must match the live table counts, and the online-user
            // count must start with a non-zero digit.
            Assert.Contains($"Kullanıcılar: {Sql("SELECT COUNT(*) FROM Users")}<", WebUtility.HtmlDecode(page));
            Assert.Contains($"Roller: {Sql("SELECT COUNT(*) FROM Roles")}<", page);
            Assert.Matches("rimiçi kullanıcılar: [1-9]", WebUtility.HtmlDecode(page));
        }

        [Fact]
        public void ForgottenPasswordIsResetAndMailed()
        {
            var site = new Site();
            Assert.Contains("Bu kullanıcı adı bulunamadı.", Body(site.Post("/Account/ForgotPassword", "UserName", "yok")));
            try
            {
                Assert.Contains("Yeni şifreniz e-posta adresinize gönderildi.", WebUtility.HtmlDecode(Body(site.Post("/Account/ForgotPassword", "UserName", "admin"))));
                string mail = LastMail();
                Assert.Contains("To: admin@lorvivik.test", mail);
                Assert.Contains("Merhaba admin,", mail);
                // The new password is read from the mailed HTML and must work for signing in.
                string password = Regex.Match(mail, "Yeni şifreniz: <b>(\\w+)</b>").Groups[1].Value;
                Assert.Equal("/", Location(site.Post("/Account/LogOn", "UserName", "admin", "Password", password)));
            }
            finally
            {
                // Restores the admin password whatever happened, using the same name-plus-password
                // hash, so every later Site(signedIn: true) can still sign in.
                Sql($"UPDATE Users SET Password = SHA2(CONCAT('admin', '{Site.Password}'), 256) WHERE UserName = 'admin';");
            }
        }
    }
}
