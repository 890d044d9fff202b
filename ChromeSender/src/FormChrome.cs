/*
 * Hosts an embedded Chromium browser on the forum page named in Config, with a separate cache
 * folder for each account. On load the form shows the forum and account in the status bar, deletes
 * matching cache files, builds the browser and starts a one-second timer. Each tick scrolls the
 * page far down and, until it succeeds once, clicks the draft-delete button through a script.
 * Every finished frame load reapplies the zoom and restarts the timer, and closing the form shuts
 * Chromium down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using CefSharp.WinForms;
using CefSharp;

namespace ChromeSender
{
    public class FormChrome : Form
    {
        private ChromiumWebBrowser browser;
        bool isClear = false;
        private Timer scrollTimer;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel statusLabel;
        private IContainer components = null;
        public FormChrome()
        {
            InitializeComponent();
            CheckForIllegalCrossThreadCalls = false;
            CefSettings settings = new CefSettings();
            settings.Locale = "zh-CN";
            // Chromium must be initialized here, before LoadUrl creates the browser from the Load
            // handler.
            Cef.Initialize(settings);           
            Cef.EnableHighDPISupport();//打开高分辨清晰度支持
            Width = 850;
            Height = Screen.PrimaryScreen.WorkingArea.Height;
        }
        public void LoadUrl()
        {
            //从此处负责赋值
            browser = new ChromiumWebBrowser("https://tieba.baidu.com/f?ie=utf-8&kw=" + HttpUtility.UrlEncode(Config.TieBaName) + "&fr=search");
            //将字体与本程序相同防止乱码
            browser.Font = Font;
            // A RequestContext with its own CachePath gives each account separate on-disk browser
            // storage, so DataPath must already be set.
            CefSharp.RequestContextSettings rs = new CefSharp.RequestContextSettings();
            //将缓存路径设置为用户目录下
            rs.CachePath = Application.StartupPath + @"\UserCache\" + Config.DataPath;
            //将配置载入到加载组件中
            browser.RequestContext = new RequestContext(rs);
            //设置页面载入完毕后支持分辨率处理
            browser.FrameLoadEnd += Browser_FrameLoadEnd;
            Controls.Add(browser);
        }
        //添加此方法使得分辨率为非100%时可以正常加载
        private void Browser_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            if (Config.ZoomLevel != 0)
            {
                browser.SetZoomLevel(Config.ZoomLevel);
            }
            // Restarts the scroll timer after every frame load, including frames inside the page.
            // The event comes on a browser thread, so the timer is switched on the UI thread.
            BeginInvoke(new MethodInvoker(() => scrollTimer.Enabled = true));
        }

        private void FormChrome_Load(object sender, EventArgs e)
        {
            statusLabel.Text = string.Format("当前贴吧名称：{0}，当前账号：{1}", Config.TieBaName, Config.UserName);
            // Matching files are removed before LoadUrl points the browser's cache at this same
            // folder.
            DelCache();
            LoadUrl();
            scrollTimer.Enabled = true;
        }
        public void DelCache()//清除重名的缓存数据
        {
            string folderPath = Application.StartupPath + @"\UserCache\" + Config.DataPath;
            try
            {
                string[] files = System.IO.Directory.GetFiles(folderPath);
                foreach (string file in files)
                {
                    // Matches a path separator followed by f_ and digits, e.g. ...\acct\f_000012,
                    // while other cache files are kept.
                    if (System.Text.RegularExpressions.Regex.IsMatch(file, @"[\\/]f_\d+"))
                    {
                        System.IO.File.Delete(file);
                    }
                }
            }
            catch
            {
                // A missing folder or a locked file makes GetFiles or Delete throw, and cleanup
                // stops silently at that point.
                return;
            }
        }

        private void scrollTimer_Tick(object sender, EventArgs e)
        {
            // Stopping the timer keeps ticks from overlapping while the script wait below blocks.
            scrollTimer.Enabled = false;
            try
            {
                //定时滚动，防止某些消息没有收到(消息发送经常有异常，该操作也可以维持住贴吧页面的高度及性能防止卡顿)
                browser.EvaluateScriptAsync("window.scrollTo(0, 35000);");
                //自动点击一次删除草稿按钮
                if (!isClear)
                {
                    var task = browser.EvaluateScriptAsync(@"
                            function findPos(){
                                var play = document.querySelector('span.poster_draft_delete');
                                if(play){
                                    play.click();
                                    return 1;
                                }
                            }
                            findPos();");
                    task.Wait();
                    var response = task.Result;
                    // findPos returns 1 only after a click and otherwise undefined, which arrives
                    // as null, so the click is retried each tick until it succeeds.
                    if (response.Success && response.Result != null)
                        isClear = true;
                }
            }
            catch { }
            scrollTimer.Enabled = true;
        }

        private void FormChrome_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Shutdown runs when the form closes, ending Chromium for the whole process.
            Cef.Shutdown();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            scrollTimer = new Timer(components);
            statusStrip1 = new StatusStrip();
            statusLabel = new ToolStripStatusLabel();
            statusStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // scrollTimer
            // 
            scrollTimer.Interval = 1000;
            scrollTimer.Tick += new EventHandler(scrollTimer_Tick);
            // 
            // statusStrip1
            // 
            statusStrip1.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            statusStrip1.ImageScalingSize = new Size(20, 20);
            statusStrip1.Items.AddRange(new ToolStripItem[] { statusLabel });
            statusStrip1.Location = new Point(0, 612);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Padding = new Padding(1, 0, 10, 0);
            statusStrip1.Size = new Size(834, 22);
            statusStrip1.TabIndex = 0;
            statusStrip1.Text = "statusStrip1";
            // 
            // statusLabel
            // 
            statusLabel.Name = "statusLabel";
            statusLabel.Size = new Size(0, 17);
            // 
            // FormChrome
            // 
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(834, 634);
            Controls.Add(statusStrip1);
            Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            Margin = new Padding(2);
            Name = "FormChrome";
            StartPosition = FormStartPosition.Manual;
            Text = "亿路通浏览器";
            FormClosing += new FormClosingEventHandler(FormChrome_FormClosing);
            Load += new EventHandler(FormChrome_Load);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
