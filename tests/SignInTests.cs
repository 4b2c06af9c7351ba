/*
 * Walks one anonymous client through the sign-in gate: refused, wrong password, then the right one
 * with a return address.
 */
using System.Net;
using Xunit;

namespace LorviVik.Tests
{
    public class SignInTests
    {
        [Fact]
        public void AdminPageAsksForSignInAndTakesOnlyTheRightPassword()
        {
            var site = new Site();
            var refused = site.Get("/Yonetim/Icerik/Haberler");
            Assert.Equal(HttpStatusCode.Found, refused.StatusCode);
            Assert.StartsWith("/Account/LogOn?ReturnUrl=", refused.Headers.Location.OriginalString);

            var wrong = site.Post("/Account/LogOn", "UserName", "admin", "Password", "yanlis");
            Assert.Contains("Kullanıcı adı veya şifre hatalı.", Site.Body(wrong));
            // A wrong password sets no session, so the admin page still redirects.
            Assert.Equal(HttpStatusCode.Found, site.Get("/Yonetim/Icerik/Haberler").StatusCode);

            // The ReturnUrl is URL-encoded as the refusal produced it, and a correct sign-in
            // redirects straight back there.
            var right = site.Post("/Account/LogOn?ReturnUrl=%2fYonetim%2fIcerik%2fHaberler", "UserName", "admin", "Password", Site.Password);
            Assert.Equal("/Yonetim/Icerik/Haberler", right.Headers.Location.OriginalString);
            Assert.NotEqual(HttpStatusCode.Found, site.Get("/Yonetim/Icerik/Haberler").StatusCode);
        }
    }
}
