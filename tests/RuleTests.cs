/*
 * Checks two model rules without the web server: the UrlSeo string extension, and the
 * FileAttribute on SliderSet.File, fed a stub upload that reports only a name and a length.
 */
using System.Web;
using LorviVik.Models;
using Xunit;

namespace LorviVik.Tests
{
    public class RuleTests
    {
        private class Upload : HttpPostedFileBase
        {
            private readonly string name;
            private readonly int length;

            public Upload(string name, int length)
            {
                this.name = name;
                this.length = length;
            }

            public override string FileName => name;
            public override int ContentLength => length;
        }

        [Fact]
        public void UrlSeoFoldsTurkishLettersAndJoinsWordsWithHyphens()
        {
            Assert.Equal("yeni-urun", "Yeni Ürün".UrlSeo());
            // Capitals and Turkish letters are folded, punctuation is dropped, outer spaces are
            // trimmed and words are joined by hyphens.
            Assert.Equal("isik-cagi-guzel-2", " IŞIK Çağı, güzel 2! ".UrlSeo());
        }

        [Fact]
        public void SliderFileTakesNoFileOrAListedImageUpTo16MiB()
        {
            var rule = (FileAttribute)typeof(SliderSet).GetProperty("File").GetCustomAttributes(typeof(FileAttribute), false)[0];
            Assert.True(rule.IsValid(null));
            // The extension check ignores case; 16 MiB, which is 16777216 bytes, is still
            // accepted, and one byte more is not.
            Assert.True(rule.IsValid(new Upload("a.PNG", 16 * 1024 * 1024)));
            Assert.False(rule.IsValid(new Upload("a.txt", 10)));
            Assert.False(rule.IsValid(new Upload("a.png", 16 * 1024 * 1024 + 1)));
        }
    }
}
