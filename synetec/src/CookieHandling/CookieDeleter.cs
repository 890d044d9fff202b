/*
 * A CefSharp cookie visitor that marks each cookie it is handed for deletion.
 */
using System.Windows.Forms;

namespace CookieHandling
{
    /// <summary>
    /// 删除所有Cookie
    /// </summary>
    internal class CookieDeleter : CefSharp.ICookieVisitor
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Visit(CefSharp.Cookie cookie, int count, int total, ref bool deleteCookie)
        {
            deleteCookie = true;
            // Returning true asks CefSharp to keep visiting, so every cookie the visit reaches is
            // deleted.
            return true;
        }

        public void Dispose()
        {
        }
    }
}
