/*
 * Starts the application by initializing Cef with a Chinese locale, then shows the login dialog
 * modally and runs the main window only if the login returns OK.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using CefSharp;

namespace synetec
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。先登录授权服务器，登录成功才打开主窗口。
        /// </summary>
        [STAThread]
        static void Main()
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            Application.EnableVisualStyles();
            // Must run before any window is created, because WinForms throws if this is called
            // after the first window exists.
            Application.SetCompatibleTextRenderingDefault(false);
            // FormBaiduLogin creates browsers, so Cef is initialized once before any window.
            CefSettings set = new CefSettings();
            set.Locale = "zh-CN";
            Cef.Initialize(set);
            DialogResult result;
            // The login form is disposed as soon as it closes, so only its DialogResult carries
            // over to the choice below.
            using (FormLogin login = new FormLogin())
            {
                result = login.ShowDialog();
            }
            if (result == DialogResult.OK)
            {
                // FormMain shuts Cef down when it closes.
                Application.Run(new FormMain());
            }
            else
            {
                // Cancel or any other non-OK result means no main window runs, so Cef is shut down
                // here instead.
                Cef.Shutdown();
            }
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {

        }
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {

        }

    }
}
