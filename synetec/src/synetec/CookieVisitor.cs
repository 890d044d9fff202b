using System;
using System.Windows.Forms;

namespace synetec
{
	/// <summary>
	/// 操作cookie
	/// </summary>
	public class CookieVisitor : CefSharp.ICookieVisitor
	{
		/// <summary>
		/// 事件
		/// </summary>
		public event Action<CefSharp.Cookie> SendCookie;

		/// <summary>
		/// 释放对象
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Dispose()
		{
		}
		/// <summary>
		/// 读cookie
		/// </summary>
		/// <param name="cookie"></param>
		/// <param name="count"></param>
		/// <param name="total"></param>
		/// <param name="deleteCookie"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool Visit(CefSharp.Cookie cookie, int count, int total, ref bool deleteCookie)
		{
			// Every visited cookie stays in the store, because this visitor only reads.
			deleteCookie = false;
		    // With no subscriber, the cookie is skipped without notice.
		    SendCookie?.Invoke(cookie);
		    // Returning true moves the visit on to the next cookie, so all of them are reported.
		    return true;
		}
	}
}
