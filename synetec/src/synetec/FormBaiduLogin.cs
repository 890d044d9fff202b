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
        public string UserName;
        public CookieContainer Cookie;
        private ChromiumWebBrowser chromiumWebBrowser;
        public string DataPath;
        private static object objLock;
        private double W;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.Timer timer3;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormBaiduLogin()
        {
            Cookie = new CookieContainer();
            this.W = 0.0;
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
            // GetValue returns 60 when the value name is missing and null when the key is missing.
            // 60 falls to the default case, so no zoom is applied.
            object obj2 = Registry.GetValue(@"HKEY_CURRENT_USER\Control Panel\Desktop\WindowMetrics", "AppliedDPI", 60);
            if (obj2 != null)
            {
                switch (((int)obj2))
                {
                    case 120:
                        this.W = -1.0;
                        break;

                    case 0x90:
                        this.W = -2.0;
                        break;

                    case 0xa8:
                        this.W = -3.0;
                        break;

                    case 0xc0:
                        this.W = -4.0;
                        break;

                    default:
                        this.W = 0.0;
                        break;
                }
            }
            this.DataPath = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
            this.chromiumWebBrowser = new ChromiumWebBrowser("tieba.baidu.com");
            this.chromiumWebBrowser.FrameLoadEnd += this.chromiumWebBrowser_FrameLoadEnd;
            // Each load gets its own cache folder under Cookie, named by the timestamp, so an
            // earlier session's cookies are not picked up.
            RequestContextSettings settings = new RequestContextSettings
            {
                CachePath = Application.StartupPath + @"\Cookie\" + this.DataPath
            };
            CefSettings settings2 = new CefSettings();
            // CefSharp needs the request context set before the browser is created, so this must
            // come before the control is added.
            this.chromiumWebBrowser.RequestContext = new RequestContext(settings);
            base.Controls.Add(this.chromiumWebBrowser);
            this.timer1.Enabled = true;
            // Absolute tick difference, so the clock is flagged whether it runs ahead or behind.
            // Forty minutes behind gives 40 > 30 and shows the warning.
            TimeSpan span = new TimeSpan(DateTime.Now.Ticks > GlobalState.LastCheckTime.Ticks ? (DateTime.Now.Ticks - GlobalState.LastCheckTime.Ticks) : (GlobalState.LastCheckTime.Ticks - DateTime.Now.Ticks));
            if (span.TotalMinutes > 30.0)
            {
                MessageBoxHelper.ShowMessage("系统时间错误，请修改您的系统时间！\r\n当前时间：" + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss") + "\t授权时间：" + GlobalState.LastCheckTime.ToString("yyyy/MM/dd hh:mm:ss"));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chromiumWebBrowser_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            // A zero zoom value leaves the browser's default zoom.
            if (this.W != 0.0)
            {
                this.chromiumWebBrowser.SetZoomLevel(this.W);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Visit(CefSharp.Cookie cookie)
        {
            // The static lock serializes updates to the shared container across calls and
            // instances.
            lock (objLock)
            {
                string str = cookie.Domain;
                str = str.TrimStart(new char[] { '.' });
                // Leading dots are trimmed first. Both the bare and the tieba host are then stored
                // under .tieba.baidu.com, and other domains keep their trimmed form.
                if ((str == "baidu.com") || (str == "tieba.baidu.com"))
                {
                    str = ".tieba.baidu.com";
                }
                System.Net.Cookie cookie2 = new System.Net.Cookie(cookie.Name, cookie.Value.Replace(" ", ""), "/", str);
                synetec.Com.HttpProc.UpdateCookies(this.Cookie, cookie2);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void timer2_Tick(object sender, EventArgs e)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void timer1_Tick(object sender, EventArgs e)
        {
            if ((this.chromiumWebBrowser != null) && this.chromiumWebBrowser.IsBrowserInitialized)
            {
                Task<JavascriptResponse> task = this.chromiumWebBrowser.EvaluateScriptAsync("document.getElementsByTagName(\"title\")[0].innerText", null);
                // This blocks the UI thread until the script returns, about once a second.
                task.Wait();
                JavascriptResponse a = task.Result;
                if ((a.Success && (a.Result != null)) && (a.Result.ToString() == "百度贴吧"))
                {
                    this.timer1.Enabled = false;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void timer3_Tick(object sender, EventArgs e)
        {
            // Polling stops while this tick runs. Only failures re-arm it at the end: browser not
            // ready, script error, null result, or an exception. Any non-null result ends the
            // polling, whatever it held.
            this.timer2.Enabled = false;
            try
            {
                if ((this.chromiumWebBrowser != null) && this.chromiumWebBrowser.IsBrowserInitialized)
                {
                    Task<JavascriptResponse> task = this.chromiumWebBrowser.EvaluateScriptAsync("document.unique_id", null);
                    task.Wait();
                    JavascriptResponse a = task.Result;
                    if (a.Success && (a.Result != null))
                    {
                        if (!(a.Result.ToString() == ""))
                        {
                            // Regex.Match never returns null. With no 'un' match, Groups[1].Value
                            // is empty, so that case also lands in the empty-name message below.
                            Match match = Regex.Match(a.Result.ToString(), "'un':'([^']+)'");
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
                                globalCookieManager.VisitAllCookies(visitor);
                                // Fires after 3000 ms and closes the form with OK.
                                this.timer3.Enabled = true;
                            }
                        }
                        return;
                    }
                }
            }
            catch
            {
            }
            this.timer2.Enabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void timer3_Tick_1(object sender, EventArgs e)
        {
            // Disabled first so the close runs once. Setting DialogResult closes a modal form.
            this.timer3.Enabled = false;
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBaiduLogin));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.timer3 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.timer2.Enabled = true;
            this.timer2.Tick += new System.EventHandler(this.timer3_Tick);
            this.timer3.Interval = 3000;
            this.timer3.Tick += new System.EventHandler(this.timer3_Tick_1);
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
