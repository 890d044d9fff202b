// Stand-in for CefSharp's Cef, settings, request context, cookies and script answers (the
// embedded Chromium browser is a renderer and is not rebuilt). Only the members the programs call.
using System;
using System.Collections.Generic;
using System.IO;

namespace CefSharp
{
    public static class Cef
    {
        private static readonly CookieManager cookieManager = new CookieManager();

        /// <summary>
        /// Returns true without starting anything, unlike CefSharp's Initialize, which starts
        /// Chromium and returns false when that fails.
        /// </summary>
        public static bool Initialize(CefSettings settings)
        {
            return true;
        }

        public static void EnableHighDPISupport()
        {
        }

        public static void Shutdown()
        {
        }

        public static ICookieManager GetGlobalCookieManager()
        {
            return cookieManager;
        }
    }

    public class CefSettings
    {
        public string Locale { get; set; }
    }

    public class RequestContextSettings
    {
        public string CachePath { get; set; }
    }

    public class RequestContext
    {
        /// <summary>
        /// Like Chromium, makes the cache folder that the settings name.
        /// </summary>
        public RequestContext(RequestContextSettings settings)
        {
            Directory.CreateDirectory(settings.CachePath);
        }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
    }

    public class JavascriptResponse
    {
        public bool Success { get; set; }

        public object Result { get; set; }
    }

    public class Cookie
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string Domain { get; set; }
    }

    public interface ICookieVisitor : IDisposable
    {
        bool Visit(Cookie cookie, int count, int total, ref bool deleteCookie);
    }

    public interface ICookieManager
    {
        bool SetCookie(string url, Cookie cookie);

        bool VisitAllCookies(ICookieVisitor visitor);
    }

    /// <summary>
    /// Holds the cookies set on it and hands each to a visitor, deleting those the visitor asks to.
    /// </summary>
    internal class CookieManager : ICookieManager
    {
        private readonly List<Cookie> cookies = new List<Cookie>();

        public bool SetCookie(string url, Cookie cookie)
        {
            lock (cookies)
            {
                cookies.RemoveAll(c => c.Name == cookie.Name && c.Domain == cookie.Domain);
                cookies.Add(cookie);
            }
            return true;
        }

        public bool VisitAllCookies(ICookieVisitor visitor)
        {
            Cookie[] all;
            lock (cookies)
            {
                all = cookies.ToArray();
            }
            try
            {
                for (int i = 0; i < all.Length; i++)
                {
                    bool delete = false;
                    // Each cookie is handed to the visitor on the calling thread before
                    // VisitAllCookies returns, whereas CefSharp visits asynchronously on a
                    // Chromium thread after the call.
                    bool more = visitor.Visit(all[i], i, all.Length, ref delete);
                    if (delete)
                    {
                        lock (cookies)
                        {
                            cookies.Remove(all[i]);
                        }
                    }
                    if (!more)
                    {
                        break;
                    }
                }
            }
            finally
            {
                visitor.Dispose();
            }
            return all.Length > 0;
        }
    }
}
