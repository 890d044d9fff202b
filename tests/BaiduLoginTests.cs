/*
 * Drives FormBaiduLogin through ShowLogin. Page sets what the login's page scripts get back, and
 * the constructor seeds the global cookie store. The login reads the account name from
 * document.unique_id, copies the browser cookies into its Cookie collection and closes itself with
 * OK. A page without a name leads to a message window instead. Dispose clears the page answer,
 * every cookie and the Cookie folder, so nothing carries into the next test.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using AppState;
using CefSharp;
using CefSharp.WinForms;
using CookieHandling;
using Microsoft.Win32;
using synetec;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Baidu account login in the browser stand-in: the page's answers and cookies are set here.
    /// </summary>
    public class BaiduLoginTests : IDisposable
    {
        private const string ZoomKey = @"HKEY_CURRENT_USER\Control Panel\Desktop\WindowMetrics";

        public BaiduLoginTests()
        {
            GlobalState.LastCheckTime = DateTime.Now;
            ICookieManager cookies = Cef.GetGlobalCookieManager();
            // The space in this BDUSS value lets the first test check that the login stores it
            // without the space: 'a b' is read back as 'ab'.
            cookies.SetCookie("https://www.baidu.com", new CefSharp.Cookie { Name = "BDUSS", Value = "a b", Domain = ".baidu.com" });
            cookies.SetCookie("https://tieba.baidu.com", new CefSharp.Cookie { Name = "STOKEN", Value = "s", Domain = "tieba.baidu.com" });
            // A cookie for another site; the first test checks it stays under its own domain and
            // is not sent to tieba.baidu.com.
            cookies.SetCookie("https://www.example.com", new CefSharp.Cookie { Name = "other", Value = "o", Domain = ".example.com" });
        }

        public void Dispose()
        {
            // PageAnswer is static, so it is reset here; otherwise later tests would still get
            // this page's answers.
            ChromiumWebBrowser.PageAnswer = null;
            Cef.GetGlobalCookieManager().VisitAllCookies(new CookieDeleter());
            string cookieFolder = Path.Combine(Application.StartupPath, "Cookie");
            if (Directory.Exists(cookieFolder))
            {
                // Removes the Cookie folder beside the program, where logins keep account data.
                Directory.Delete(cookieFolder, true);
            }
        }

        /// <summary>
        /// The page: its title is 百度贴吧 and document.unique_id is the given text.
        /// </summary>
        internal static void Page(string uniqueId)
        {
            // Answers the exact script document.unique_id with the given text and any script
            // containing "title" in quotes with 百度贴吧. Every other script gets null. All answers
            // report success.
            ChromiumWebBrowser.PageAnswer = (browser, script) => new JavascriptResponse
            {
                Success = true,
                Result = script == "document.unique_id" ? uniqueId : script.Contains("\"title\"") ? "百度贴吧" : null
            };
        }

        /// <summary>
        /// Shows the login modally until it closes itself; other modal windows are recorded and closed.
        /// </summary>
        public static string[] ShowLogin(FormBaiduLogin login, Action<string> onMessage = null)
        {
            // The login gets DialogResult.None, so it stays open until it sets its own result.
            // Every other window passes its title to onMessage and is closed with Cancel. Skip(1)
            // drops the first entry, the login, which opens first.
            return Ui.Answering(() => login.ShowDialog(), f =>
            {
                if (f == login)
                {
                    return DialogResult.None;
                }
                onMessage?.Invoke(f.Text);
                return DialogResult.Cancel;
            }).Skip(1).ToArray();
        }

        [Fact]
        public void NameFromThePageAndItsCookiesCloseTheLoginWithOk()
        {
            Page("{'un':'%E5%BC%A0%E4%B8%89','uid':'1'}");
            // With AppliedDPI set to 144, the browser's title is expected to end with zoom level
            // -2.
            Registry.SetValue(ZoomKey, "AppliedDPI", 144);
            try
            {
                using (FormBaiduLogin login = new FormBaiduLogin())
                {
                    // An empty result means no other window, such as an error message, opened
                    // before the login closed.
                    Assert.Empty(ShowLogin(login));

                    Assert.Equal(DialogResult.OK, login.DialogResult);
                    Assert.Equal("张三", login.UserName);
                    Assert.False(Ui.Field<Timer>(login, "titleTimer").Enabled);
                    Assert.EndsWith("缩放级别：-2", login.Controls.OfType<ChromiumWebBrowser>().Single().Text);
                    CookieCollection tieba = login.Cookie.GetCookies(new Uri("https://tieba.baidu.com/"));
                    // BDUSS was set on .baidu.com, so it is also sent to tieba.baidu.com, with the
                    // space removed.
                    Assert.Equal("ab", tieba["BDUSS"].Value);
                    Assert.Equal("s", tieba["STOKEN"].Value);
                    Assert.Null(tieba["other"]);
                    Assert.Equal("o", login.Cookie.GetCookies(new Uri("https://www.example.com/"))["other"].Value);
                }
            }
            finally
            {
                // Removes the DPI value written above, even when an assertion fails, so the
                // registry is not left changed.
                Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop\WindowMetrics", true).DeleteValue("AppliedDPI");
            }
        }

        [Fact]
        public void PageWithoutANameShowsTheLostResourceMessageAndStopsPolling()
        {
            Page("{'uid':'1'}");
            using (FormBaiduLogin login = new FormBaiduLogin())
            {
                // The message callback closes the login with Cancel once the message window
                // appears.
                string[] seen = ShowLogin(login, message => login.DialogResult = DialogResult.Cancel);

                Assert.Equal(new[] { "cefsharp资源丢失！" }, seen);
                Assert.Equal("", login.UserName);
                // After the failure both userNameTimer and closeTimer are off, and no cookie has
                // been copied.
                Assert.False(Ui.Field<Timer>(login, "userNameTimer").Enabled);
                Assert.False(Ui.Field<Timer>(login, "closeTimer").Enabled);
                Assert.Equal(0, login.Cookie.Count);
            }
        }
    }
}
