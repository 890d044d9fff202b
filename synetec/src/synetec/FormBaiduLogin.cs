/*
 * Shows a Baidu Tieba page in an embedded Chromium browser so the user can log in, then hands the
 * login back to the caller as a user name and a cookie container. Loading the form creates the
 * browser with its own cache folder and starts the title timer. The user-name timer polls the page
 * until a name can be read. It then copies every browser cookie into Cookie through Visit, and the
 * close timer ends the dialog with OK three seconds later. The timers all run on the UI thread and
 * block on each script call.
 */
namespace synetec
{
    using AppState;
    using CefSharp;
    using CefSharp.WinForms;
    using ICSharpCode.SharpZipLib.Zip;
    using synetec.Com;
    using MessageDialogs;
    using Microsoft.Win32;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Management;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web;
    using System.Windows.Forms;

    public class FormBaiduLogin : Form
    {
        /// <summary>
        /// Set from the page's unique_id data once login is detected; it stays null until then.
        /// </summary>
        public string UserName;
        /// <summary>
        /// Filled by Visit; callers read it after the dialog returns OK.
        /// </summary>
        public CookieContainer Cookie;
        private ChromiumWebBrowser chromiumWebBrowser;
        public string DataPath;
        /// <summary>
        /// Static, so updates to Cookie are serialized across every instance of the form.
        /// </summary>
        private static object objLock;
        private double zoomLevel;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer titleTimer;
        private System.Windows.Forms.Timer userNameTimer;
        private System.Windows.Forms.Timer closeTimer;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormBaiduLogin()
        {
            Cookie = new CookieContainer();
            this.zoomLevel = 0.0;
            this.components = null;
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static FormBaiduLogin()
        {
            objLock = new object();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FormBaiduLogin_Load(object sender, EventArgs e)
        {
            // The default 60 is returned when the value is missing, which falls to the default
            // branch and leaves zoom at 0.
            object dpi = Registry.GetValue(@"HKEY_CURRENT_USER\Control Panel\Desktop\WindowMetrics", "AppliedDPI", 60);
            if (dpi != null)
            {
                // Higher AppliedDPI values map to more negative zoom levels, shrinking the page to
                // offset Windows scaling; unlisted values get no zoom.
                switch (((int)dpi))
                {
                    case 120:
                        this.zoomLevel = -1.0;
                        break;

                    case 0x90:
                        this.zoomLevel = -2.0;
                        break;

                    case 0xa8:
                        this.zoomLevel = -3.0;
                        break;

                    case 0xc0:
                        this.zoomLevel = -4.0;
                        break;

                    default:
                        this.zoomLevel = 0.0;
                        break;
                }
            }
            // Second-resolution timestamp, so each form opened in a different second gets a fresh
            // cache folder and starts without earlier browser cookies.
            this.DataPath = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
            this.chromiumWebBrowser = new ChromiumWebBrowser("tieba.baidu.com");
            this.chromiumWebBrowser.FrameLoadEnd += this.chromiumWebBrowser_FrameLoadEnd;
            RequestContextSettings settings = new RequestContextSettings
            {
                CachePath = Application.StartupPath + @"\Cookie\" + this.DataPath
            };
            // The request context must be assigned before the control is added and the browser is
            // created, or the cache path would not apply.
            this.chromiumWebBrowser.RequestContext = new RequestContext(settings);
            base.Controls.Add(this.chromiumWebBrowser);
            this.titleTimer.Enabled = true;
            // Absolute difference, so a clock that is either ahead of or behind the last check
            // time by over 30 minutes triggers the warning; loading continues either way.
            TimeSpan span = new TimeSpan(DateTime.Now.Ticks > GlobalState.LastCheckTime.Ticks ? (DateTime.Now.Ticks - GlobalState.LastCheckTime.Ticks) : (GlobalState.LastCheckTime.Ticks - DateTime.Now.Ticks));
            if (span.TotalMinutes > 30.0)
            {
                MessageBoxHelper.ShowMessage("系统时间错误，请修改您的系统时间！\r\n当前时间：" + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss") + "\t授权时间：" + GlobalState.LastCheckTime.ToString("yyyy/MM/dd hh:mm:ss"));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chromiumWebBrowser_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            if (this.zoomLevel != 0.0)
            {
                // Reapplied after each frame load, since navigation can reset the zoom.
                this.chromiumWebBrowser.SetZoomLevel(this.zoomLevel);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Visit(CefSharp.Cookie cookie)
        {
            lock (objLock)
            {
                string domain = cookie.Domain;
                // Example: ".baidu.com" trims to "baidu.com" and is rewritten to
                // ".tieba.baidu.com"; "passport.baidu.com" is kept unchanged.
                domain = domain.TrimStart(new char[] { '.' });
                if ((domain == "baidu.com") || (domain == "tieba.baidu.com"))
                {
                    domain = ".tieba.baidu.com";
                }
                // Path is forced to "/" and spaces are stripped from the value.
                System.Net.Cookie netCookie = new System.Net.Cookie(cookie.Name, cookie.Value.Replace(" ", ""), "/", domain);
                synetec.Com.HttpProc.UpdateCookies(this.Cookie, netCookie);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void titleTimer_Tick(object sender, EventArgs e)
        {
            if ((this.chromiumWebBrowser != null) && this.chromiumWebBrowser.IsBrowserInitialized)
            {
                Task<JavascriptResponse> task = this.chromiumWebBrowser.EvaluateScriptAsync("document.getElementsByTagName(\"title\")[0].innerText", null);
                // Blocks the UI thread until the script returns; the tick's only effect is to stop
                // itself once the title matches.
                task.Wait();
                JavascriptResponse response = task.Result;
                if ((response.Success && (response.Result != null)) && (response.Result.ToString() == "百度贴吧"))
                {
                    this.titleTimer.Enabled = false;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void userNameTimer_Tick(object sender, EventArgs e)
        {
            // Disabled first so the blocking script call cannot overlap another tick; only the
            // exception and browser-not-ready paths reach the re-enable at the end.
            this.userNameTimer.Enabled = false;
            try
            {
                if ((this.chromiumWebBrowser != null) && this.chromiumWebBrowser.IsBrowserInitialized)
                {
                    Task<JavascriptResponse> task = this.chromiumWebBrowser.EvaluateScriptAsync("document.unique_id", null);
                    task.Wait();
                    JavascriptResponse response = task.Result;
                    if (response.Success && (response.Result != null))
                    {
                        if (!(response.Result.ToString() == ""))
                        {
                            // Regex.Match never returns null; with no match Groups[1].Value is
                            // empty, which leads to the message below. Example: "'un':'a%20b'"
                            // yields "a b".
                            Match match = Regex.Match(response.Result.ToString(), "'un':'([^']+)'");
                            if (match != null)
                            {
                                this.UserName = HttpUtility.UrlDecode(match.Groups[1].Value);
                                if (this.UserName == "")
                                {
                                    MessageBoxHelper.ShowMessage("cefsharp资源丢失！");
                                    return;
                                }
                                ICookieManager globalCookieManager = Cef.GetGlobalCookieManager();
                                CookieVisitor visitor = new CookieVisitor();
                                visitor.SendCookie += this.Visit;
                                // Each cookie is passed to Visit; the close timer then delays
                                // DialogResult so the cookie visit has time to finish.
                                globalCookieManager.VisitAllCookies(visitor);
                                this.closeTimer.Enabled = true;
                            }
                        }
                        // Returns without re-enabling, so polling stops here even when the result
                        // was empty.
                        return;
                    }
                }
            }
            catch
            {
            }
            this.userNameTimer.Enabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void closeTimer_Tick(object sender, EventArgs e)
        {
            this.closeTimer.Enabled = false;
            // Setting DialogResult closes a form shown with ShowDialog.
            base.DialogResult = DialogResult.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Timers are created inside components so Dispose releases them; userNameTimer keeps the
        /// default interval and starts running here, before Load.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBaiduLogin));
            this.titleTimer = new System.Windows.Forms.Timer(this.components);
            this.userNameTimer = new System.Windows.Forms.Timer(this.components);
            this.closeTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.titleTimer.Interval = 1000;
            this.titleTimer.Tick += new System.EventHandler(this.titleTimer_Tick);
            this.userNameTimer.Enabled = true;
            this.userNameTimer.Tick += new System.EventHandler(this.userNameTimer_Tick);
            this.closeTimer.Interval = 3000;
            this.closeTimer.Tick += new System.EventHandler(this.closeTimer_Tick);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 492);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FormBaiduLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Baidu Login";
            this.Load += new System.EventHandler(this.FormBaiduLogin_Load);
            this.ResumeLayout(false);
        }
    }
}
