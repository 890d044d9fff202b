/*
 * Builds FormMain over a fresh Profile for each test and shows it with Ui.Answering, so any window
 * it opens while showing is answered. The tests reach its private controls, fields and handlers
 * through the Ui helpers. One test checks that every menu entry, button, timer and form event is
 * wired to the expected method. The others drive an entry and check the window, file or dialog
 * result it leaves. GlobalState, the page answer and the global cookie store are static, so tests
 * that change them reset them in Dispose or a finally block.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AppState;
using synetec;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main window, created behind the licence check as the start would after a login.
    /// </summary>
    public class FormMainTests : IDisposable
    {
        /// <summary>
        /// Field initializers run in order, so the profile exists before FormMain is constructed.
        /// </summary>
        private readonly Profile profile = new Profile();
        private readonly FormMain form = new FormMain();

        public FormMainTests()
        {
            Ui.Answering(form.Show);
            // DoEvents processes the messages queued by Show, so Load has run before any test
            // starts.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // The export test turns IsEnabled on; it is static, so it is turned off again for the
            // next test.
            GlobalState.IsEnabled = false;
            form.Dispose();
            profile.Dispose();
        }

        [Fact]
        public void MainWindowWiresEveryEntryToItsHandler()
        {
            // Maps every non-public instance field whose type is a ToolStripItem, by name, to the
            // method handling its ClickEvent. A duplicate name would make ToDictionary throw, and
            // a missing name fails its lookup below.
            var entries = typeof(FormMain).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(f => typeof(ToolStripItem).IsAssignableFrom(f.FieldType))
                .ToDictionary(f => f.Name, f => Ui.Handler((ToolStripItem)f.GetValue(form), "ClickEvent"));
            Assert.Equal("OnImportFileClick", entries["importMenuItem"]);
            Assert.Equal("OnExportClick", entries["exportMenuItem"]);
            Assert.Equal("OnExitClick", entries["exitMenuItem"]);
            Assert.Equal("OnBatchImportClick", entries["batchMenuItem"]);
            Assert.Equal("OnShuffleClick", entries["shuffleMenuItem"]);
            Assert.Equal("OnRandomClick", entries["randomMenuItem"]);
            Assert.Equal("OnAddClick", entries["addMenuItem"]);
            Assert.Equal("OnEditClick", entries["editMenuItem"]);
            Assert.Equal("OnDeleteClick", entries["deleteMenuItem"]);
            Assert.Equal("OnClearAllClick", entries["clearMenuItem"]);
            Assert.Equal("OnResetClick", entries["resetMenuItem"]);
            Assert.Equal("OnLoginClick", entries["loginMenuItem"]);
            Assert.Equal("OnCopyClick", entries["copyMenuItem"]);
            Assert.Equal("CopyAndPasteA", entries["pasteAMenuItem"]);
            Assert.Equal("CopyAndPasteB", entries["pasteBMenuItem"]);
            Assert.Equal("CopyAndPasteC", entries["pasteCMenuItem"]);
            Assert.Equal("OpenHomePage", entries["homeMenuItem"]);
            Assert.Equal("ShowEditPassDialog", entries["editPassMenuItem"]);
            Assert.Equal("ShowSupportDialog", entries["supportMenuItem"]);
            Assert.Equal("ShowOrderDialog", entries["orderMenuItem"]);
            Assert.Equal("ShowSystemDialog", entries["sysMenuItem"]);
            Assert.Equal("AddDetail", entries["addListMenuItem"]);
            Assert.Equal("EditDetail", entries["editListMenuItem"]);
            Assert.Equal("DeleteSelected", entries["deleteListMenuItem"]);
            Assert.Equal("OnStartClick", entries["startButton"]);
            Assert.Equal("OnStopClick", entries["stopButton"]);
            // No entry carries the text 检查授权; the licence check runs only from the timer below.
            Assert.DoesNotContain(entries.Keys, name => Ui.Field<ToolStripItem>(form, name).Text == "检查授权");
            Timer timer = Ui.Field<Timer>(form, "autoSendTimer");
            // The timer's Tick list holds CheckAuthorization and nothing else. It runs every 60000
            // ms, one minute, and stays off until Start.
            Assert.Equal("CheckAuthorization", string.Join(",", Ui.Field<EventHandler>(timer, "Tick").GetInvocationList().Select(d => d.Method.Name)));
            Assert.Equal(60000, timer.Interval);
            Assert.False(timer.Enabled);
            Assert.Equal("FormMain_Load", Ui.Handler(form, "LoadEvent"));
            Assert.Equal("OnKeyDown", Ui.Handler(form, "KeyDownEvent"));
            // KeyPreview lets the form see F12 before the focused control does.
            Assert.True(form.KeyPreview);
            Assert.Equal("OnResize", Ui.Handler(form, "ResizeEvent"));
            Assert.Equal("OnFormClosing", Ui.Handler(form, "FormClosingEvent"));
            Assert.Equal("UnregisterHotKeys", Ui.Handler(form, "FormClosedEvent"));
            Assert.Equal("OnTrayRestore", Ui.Handler(Ui.Field<NotifyIcon>(form, "trayIcon"), "DoubleClickEvent"));
            Assert.Equal("OnItemDoubleClick", Ui.Handler(Ui.Field<ListView>(form, "contentListView"), "MouseDoubleClickEvent"));
            Assert.Equal("OnToolStripPaint", Ui.Handler(Ui.Field<ToolStrip>(form, "toolStrip"), "PaintEvent"));
            LinkLabel promo = Ui.Field<LinkLabel>(form, "linkLabel");
            Assert.Equal("ShowPromoDialog", Ui.Handler(promo, "LinkClickedEvent"));
            // The promotion link is wired to its handler but hidden.
            Assert.False(promo.Visible);
        }

        [Fact]
        public void PlainDialogsOpenAndThePurchaseAnswersUnpaid()
        {
            // Each dialog is answered with the one button it has, as a user would.
            Func<string, string[]> click = name => Ui.Answering(Ui.Field<ToolStripMenuItem>(form, name).PerformClick, f =>
            {
                // Single requires exactly one button; here that is PlainDialog's Close, which
                // gives Cancel.
                f.Controls.OfType<Button>().Single().PerformClick();
                return f.DialogResult;
            }).ToArray();
            // Each click shows exactly one window: the dialog with the expected title.
            Assert.Equal(new[] { "修改密码" }, click("editPassMenuItem"));
            Assert.Equal(new[] { "联系客服" }, click("supportMenuItem"));
            Assert.Equal(new[] { "系统设置" }, click("sysMenuItem"));
            // Unpaid: the purchase closes with Cancel, so the licence is not checked again.
            Assert.Equal(new[] { "购买授权" }, click("orderMenuItem"));
        }

        [Fact]
        public void F12ShowsTheLastResultOrItsFixedMessage()
        {
            // OnKeyDown is protected on Control, so it is called by reflection to raise KeyDown as
            // a real F12 press would.
            MethodInfo keyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
            Action f12 = () => keyDown.Invoke(form, new object[] { new KeyEventArgs(Keys.F12) });
            // With no LastResult set, F12 shows the fixed string-table message; once LastResult is
            // set, it shows that text instead.
            Assert.Equal(new[] { Resources2.StringTable.GetString(0x62f8) }, Ui.Answering(f12));
            form.LastResult = "发送结果";
            Assert.Equal(new[] { "发送结果" }, Ui.Answering(f12));
        }

        [Fact]
        public void ResizeKeepsTheListColumn25PixelsNarrower()
        {
            ListView list = Ui.Field<ListView>(form, "contentListView");
            form.Width = 700;
            // After the resize, the first column is 25 pixels narrower than the list; a 680-pixel
            // list, for example, gives 655.
            Assert.Equal(list.Width - 25, list.Columns[0].Width);
        }

        [Fact]
        public void TrayEntryRestoresTheWindow()
        {
            form.WindowState = FormWindowState.Minimized;
            form.Visible = false;
            form.ShowInTaskbar = false;
            // The window starts hidden, minimized and off the taskbar, and OnTrayRestore must undo
            // all three.
            Ui.Call(form, "OnTrayRestore", null, EventArgs.Empty);
            Assert.True(form.Visible);
            Assert.Equal(FormWindowState.Normal, form.WindowState);
            Assert.True(form.ShowInTaskbar);
        }

        [Fact]
        public void ExportIsRefusedUntilEnabledThenWritesTheTitles()
        {
            DataTable titles = new DataTable();
            titles.Columns.Add("ID", typeof(int));
            titles.Columns.Add("标题", typeof(string));
            titles.Rows.Add(1, "第一个标题");
            titles.Rows.Add(2, "第二个标题");
            // Two titles bound to the grid, which is what the export writes from.
            Ui.Field<DataGridView>(form, "TitleGrid").DataSource = titles;
            string file = Path.Combine(profile.Folder, "titles.txt");
            SaveFileDialog dialog = Ui.Field<SaveFileDialog>(form, "exportDialog");
            dialog.FileName = file;
            ToolStripMenuItem export = Ui.Field<ToolStripMenuItem>(form, "exportMenuItem");

            // While IsEnabled is false, export shows only a refusal message and writes no file.
            Assert.Equal(new[] { Resources2.StringTable.GetString(0x6092) }, Ui.Answering(export.PerformClick));
            Assert.False(File.Exists(file));

            GlobalState.IsEnabled = true;
            // SaveAs answers every window the export opens; message windows have no Save button
            // and get Cancel.
            string[] seen = Ui.Answering(export.PerformClick, SaveAs).ToArray();
            string separator = Resources2.StringTable.GetString(0x40b8);
            // Each title is followed by the separator string, and the file is read back in the
            // system's default encoding.
            Assert.Equal("第一个标题" + separator + "第二个标题" + separator, File.ReadAllText(file, Encoding.Default));
            // The last window shown is the completion message.
            Assert.Equal(Resources2.StringTable.GetString(0x60c6), seen.Last());
        }

        /// <summary>
        /// Answers a save dialog with its Save button, keeping the file name it was given.
        /// </summary>
        private static DialogResult SaveAs(Form dialog)
        {
            // A window without a button labelled Save is closed with Cancel.
            Button save = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save");
            if (save == null)
            {
                return DialogResult.Cancel;
            }
            save.PerformClick();
            return dialog.DialogResult;
        }

        [Fact]
        public void BrowserLoginAddsTheAccountAndKeepsItsCookies()
        {
            string image = Path.Combine(profile.Folder, "a.png");
            File.WriteAllBytes(image, new byte[] { 1 });
            // UpLoadImg returns null for this one-byte file.
            Assert.Null(form.UpLoadImg(image));

            GlobalState.LastCheckTime = DateTime.Now;
            // As in the login tests, the space in BDUSS lets the test check that the account's
            // saved cookie drops it.
            CefSharp.Cef.GetGlobalCookieManager().SetCookie("https://www.baidu.com", new CefSharp.Cookie { Name = "BDUSS", Value = "a b", Domain = ".baidu.com" });
            BaiduLoginTests.Page("{'un':'tester'}");
            try
            {
                // The login window is left to close itself; every other window is cancelled.
                Ui.Answering(Ui.Field<ToolStripMenuItem>(form, "loginMenuItem").PerformClick, f => f is FormBaiduLogin ? DialogResult.None : DialogResult.Cancel);
                TieBaUser account = form.TieBaUserList.Single();
                Assert.Equal("tester", account.UserName);
                // The new account's cookie file gives BDUSS back as name=value; with the space
                // removed.
                Assert.Equal("BDUSS=ab;", form.GetCookieFromCookieFile(account.DataPath));
                // The account's folder under Cookie is deleted here, because Dispose does not
                // remove it.
                Directory.Delete(Path.Combine(Application.StartupPath, "Cookie", account.DataPath), true);
            }
            finally
            {
                CefSharp.WinForms.ChromiumWebBrowser.PageAnswer = null;
                // The page answer and every cookie are global, so both are cleared even when an
                // assertion fails.
                CefSharp.Cef.GetGlobalCookieManager().VisitAllCookies(new CookieHandling.CookieDeleter());
            }
        }

        [Fact]
        public void StopOnTheProgressDialogEndsTheRunAndClosesIt()
        {
            bool stopped = false;
            // TdStart never returns, so only Stop can close the dialog. BShowStop shows the Stop
            // button, and StopProcess records the call.
            using (FormProcess progress = new FormProcess { TdStart = () => System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite), BShowStop = true, StopProcess = () => stopped = true })
            {
                Ui.Answering(() => progress.ShowDialog(), f =>
                {
                    Ui.Field<Button>(f, "m_btnStop").PerformClick();
                    // If the click left the result at None, Abort is returned so the dialog still
                    // closes and the assertion below fails instead of hanging.
                    return f.DialogResult == DialogResult.None ? DialogResult.Abort : f.DialogResult;
                });
                // Stop closes the dialog with Cancel and calls StopProcess.
                Assert.Equal(DialogResult.Cancel, progress.DialogResult);
                Assert.True(stopped);
            }
        }

        [Fact]
        public void StartAndStopSwitchTheButtonsAndTheTimer()
        {
            ToolStripButton start = Ui.Field<ToolStripButton>(form, "startButton");
            ToolStripButton stop = Ui.Field<ToolStripButton>(form, "stopButton");
            Timer timer = Ui.Field<Timer>(form, "autoSendTimer");
            start.PerformClick();
            // Start disables itself and enables Stop and the send timer; Stop reverses all three.
            Assert.True(!start.Enabled && stop.Enabled && timer.Enabled);
            stop.PerformClick();
            Assert.True(start.Enabled && !stop.Enabled && !timer.Enabled);
        }
    }
}
