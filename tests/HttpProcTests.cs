/*
 * Checks that HttpProc.UpdateCookie overwrites a cookie of the same name, matched regardless of
 * case, or else adds it once.
 */
using System;
using System.Net;
using synetec.Com;
using Xunit;

namespace Tests
{
    public class HttpProcTests
    {
        [Fact]
        public void UpdatingACookieChangesEveryMatchOrAddsItOnce()
        {
            CookieContainer cookies = new CookieContainer();
            HttpProc.UpdateCookie(cookies, "BDUSS", "1", ".baidu.com");
            cookies.Add(new Cookie("other", "o", "/", ".example.com"));
            HttpProc.UpdateCookie(cookies, "STOKEN", "s", ".baidu.com");
            // The lower-case name replaces the existing BDUSS instead of adding a fourth cookie,
            // so the count stays at 3.
            HttpProc.UpdateCookie(cookies, "bduss", "2", ".baidu.com");
            Assert.Equal(3, cookies.Count);
            CookieCollection baidu = cookies.GetCookies(new Uri("https://tieba.baidu.com/"));
            Assert.Equal("2", baidu["BDUSS"].Value);
            Assert.Equal("s", baidu["STOKEN"].Value);
        }
    }
}
