/*
 * Starts the program from three command-line arguments stored in Config. It then picks a Chromium
 * zoom level from the Windows DPI setting, so that pages keep their 100% size on a scaled display,
 * and runs FormChrome until it closes. Any exception thrown before or while starting the form ends
 * the process with exit code 1.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;
namespace ChromeSender
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // Needs board name, account name and cache folder in that order; fewer than three
                // exits with code 1.
                if (args.Length < 3)
                {
                    Environment.Exit(1);
                    return;
                }
                //贴吧名字载入
                Config.TieBaName = args[0];
                Config.UserName = args[1];
                Config.DataPath = args[2];
                // 1920 * 1080 100%缩放 
                object dpi = Registry.GetValue(
                    @"HKEY_CURRENT_USER\Control Panel\Desktop\WindowMetrics",
                    "AppliedDPI", 60);
                // GetValue gives null when the key itself is missing, which leaves ZoomLevel as it
                // was. A missing AppliedDPI value gives the default 60, which takes the default
                // case and zoom 0.
                if (dpi != null)
                {
                    // A value that is not a DWORD makes this cast throw, and the outer catch then
                    // exits with code 1.
                    switch ((int)dpi)
                    {
                        // 0x90 is 144 dots per inch, 1.5 times 96; Chromium scales by 1.2^level,
                        // so -2 gives about 0.69 and offsets it.
                        case 0x90: // 150%
                            Config.ZoomLevel = -2; break;
                        // 0xA8 is 168, or 1.75 times 96, and 1.2^-3 is about 0.58, close to
                        // 1/1.75, which is about 0.57.
                        case 0xA8: // 175%
                            Config.ZoomLevel = -3; break;
                        case 0xC0: // 200%
                            Config.ZoomLevel = -4; break;
                        default: // 100%
                            Config.ZoomLevel = 0; break;

                    }
                }
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FormChrome());
            }
            catch { Environment.Exit(1); }
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {

        }
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {

        }

    }
}
