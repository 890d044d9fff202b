/*
 * Tests the text helpers in HelperUtils (request encryption, width and whitespace clean-up, HTML
 * stripping, cutting and filtering) and the detection of a file's text encoding.
 */
using System;
using System.IO;
using System.Text;
using synetec.Com;
using Xunit;

namespace Tests
{
    public class RulesTests
    {
        [Fact]
        public void LicenceRequestsEncryptToFormSafeTextAndDecryptBack()
        {
            string json = "{\"UserName\":\"张三\",\"UserPass\":\"p w\"}";
            string sent = HelperUtils.Encrypt(json);
            // The cipher text is upper-case hex only, so it can go into a form body without
            // escaping.
            Assert.Matches("^[0-9A-F]+$", sent);
            Assert.NotEqual(HelperUtils.Encrypt(json + "x"), sent);
            // Decrypting returns the original text, including the Chinese characters and the
            // space.
            Assert.Equal(json, HelperUtils.Decrypt(sent));
        }

        [Fact]
        public void TextCleanUpRules()
        {
            Assert.Equal("ABC 123,z", HelperUtils.ToBanJiao("ＡＢＣ　１２３，ｚ"));
            // Takes the text between the first start mark and the end mark after it: "a[b]c]"
            // gives "b". Missing either mark gives "".
            Assert.Equal("b", HelperUtils.CutFixed("a[b]c]", "[", "]"));
            Assert.Equal("", HelperUtils.CutFixed("abc]", "[", "]"));
            Assert.Equal("", HelperUtils.CutFixed("a[bc", "[", "]"));
            // Removes spaces, CR, LF, tabs and the full-width space wherever they occur, not only
            // at the ends.
            Assert.Equal("abc中", HelperUtils.ReplaceTrim(" a b\r\n\tc\u3000中 "));
            Assert.Equal("a b", HelperUtils.ClearHTML("<p class=\"x\">a <b>b</b></p>"));
            // Drops script and style elements with their contents, matching the tag names
            // regardless of case.
            Assert.Equal("<p>a</p>", HelperUtils.CheckHTML("<p>a</p><script type=\"x\">alert(1)</script><STYLE>p{}</STYLE>"));
            Assert.Equal("abc", HelperUtils.CutLen("abcdef", 3));
            Assert.Equal("ab", HelperUtils.CutLen("ab", 3));
            // Removes the characters ' < > ; and ".
            Assert.Equal("bob", HelperUtils.FilterContent("b'o<b>;\""));
        }

        [Fact]
        public void FileEncodingFollowsTheBomOrTheBytes()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "标题", new UTF8Encoding(true));
                Assert.Equal(Encoding.UTF8.CodePage, FileEncoding.EncodingType.GetType(file).CodePage);
                File.WriteAllText(file, "标题", Encoding.Unicode);
                Assert.Equal(Encoding.Unicode.CodePage, FileEncoding.EncodingType.GetType(file).CodePage);
                File.WriteAllText(file, "标题", new UTF8Encoding(false));
                // Without a BOM, UTF-8 has to be recognised from the bytes themselves.
                Assert.Equal(Encoding.UTF8.CodePage, FileEncoding.EncodingType.GetType(file).CodePage);
                File.WriteAllBytes(file, Encoding.GetEncoding("gbk").GetBytes("标题"));
                Encoding gbk = FileEncoding.EncodingType.GetType(file);
                // For GBK bytes the test only checks that the encoding returned decodes the text
                // correctly.
                Assert.Equal("标题", File.ReadAllText(file, gbk));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
