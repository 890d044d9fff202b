// Stand-in for CefSharp.WinForms.ChromiumWebBrowser (the embedded Chromium browser is a renderer
// and is not rebuilt). It loads no page and runs no script: it shows its address and zoom level,
// raises FrameLoadEnd once its window is created, and answers each script with a completed task
// whose Success is false, unless a test has set the page's answer in PageAnswer.
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control
    {
        /// <summary>
        /// The page's answer to a script, set by a test; null answers every script with Success false.
        /// </summary>
        public static Func<ChromiumWebBrowser, string, JavascriptResponse> PageAnswer;

        public ChromiumWebBrowser(string address)
        {
            Address = address;
            Dock = DockStyle.Fill;
            SetZoomLevel(0);
        }

        public string Address { get; private set; }

        public RequestContext RequestContext { get; set; }

        public bool IsBrowserInitialized { get; private set; }

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        public void SetZoomLevel(double zoomLevel)
        {
            Text = Address + "\r\n缩放级别：" + zoomLevel;
            Invalidate();
        }

        public Task<JavascriptResponse> EvaluateScriptAsync(string script, TimeSpan? timeout = null)
        {
            Func<ChromiumWebBrowser, string, JavascriptResponse> answer = PageAnswer;
            JavascriptResponse response = answer == null ? null : answer(this, script);
            return Task.FromResult(response ?? new JavascriptResponse { Success = false });
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            IsBrowserInitialized = true;
            FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs());
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
        }
    }
}
