/*
 * Tests ChromeSender's FormChrome window and its Program.Main, both set up through the static
 * Config values TieBaName, UserName, DataPath and ZoomLevel. Open fills Config, shows a new form
 * and lets Load run before the test inspects the single browser on it. RunExe instead starts
 * ChromeSender.exe under mono as a separate process. Config, PageAnswer, the registry and the
 * UserCache folder are shared, which is why the assembly attribute turns off parallel test runs.
 * Dispose resets PageAnswer, closes the form and deletes this test's cache folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using ChromeSender;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class ChromeSenderTests : IDisposable
    {
        private const string ZoomKey = @"HKEY_CURRENT_USER\Control Panel\Desktop\WindowMetrics";
        /// <summary>
        /// Each test instance gets its own data folder name: "t" plus eight hex digits from a new
        /// GUID. This keeps test cache folders apart, and Dispose deletes only this one.
        /// </summary>
        private readonly string dataPath = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private FormChrome form;

        private string CacheFolder
        {
            // The account's cache folder: UserCache under the program folder, then dataPath.
            get { return Path.Combine(Application.StartupPath, "UserCache", dataPath); }
        }

        /// <summary>
        /// Config is filled before the form is created, because the form reads it while loading.
        /// DoEvents lets Show's Load run so the browser exists; Single then throws unless there is
        /// exactly one ChromiumWebBrowser.
        /// </summary>
        private ChromiumWebBrowser Open(double zoomLevel)
        {
            Config.TieBaName = "测试吧";
            Config.UserName = "user1";
            Config.DataPath = dataPath;
            Config.ZoomLevel = zoomLevel;
            form = new FormChrome();
            form.Show();
            Application.DoEvents();
            return form.Controls.OfType<ChromiumWebBrowser>().Single();
        }

        public void Dispose()
        {
            ChromiumWebBrowser.PageAnswer = null;
            if (form != null)
            {
                form.Close();
                form.Dispose();
            }
            if (Directory.Exists(CacheFolder))
            {
                Directory.Delete(CacheFolder, true);
            }
        }

        /// <summary>
        /// Starts ChromeSender.exe through mono with the given arguments. It returns the exit code
        /// if the program ends within waitMs; otherwise it kills the process and returns -1, so -1
        /// means the program was still running.
        /// </summary>
        private static int RunExe(string args, int waitMs)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ChromeSender.exe");
            using (Process p = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + args) { UseShellExecute = false }))
            {
                if (p.WaitForExit(waitMs))
                {
                    return p.ExitCode;
                }
                // The wait after Kill lets the killed process finish before the using block
                // disposes it.
                p.Kill();
                p.WaitForExit();
                return -1;
            }
        }

        [Fact]
        public void StartWithThreeArgumentsKeepsTheWindowOpenAndFewerExitWithOne()
        {
            // Two arguments or none are too few and end with exit code 1. Three arguments keep the
            // window open, so that run is killed after four seconds and gives -1.
            Assert.Equal(1, RunExe("测试吧 user1", 30000));
            Assert.Equal(1, RunExe("", 30000));
            Assert.Equal(-1, RunExe("测试吧 user1 " + dataPath, 4000));
        }

        [Fact]
        public void StartZoomsOutFourStepsAtTwoHundredPercent()
        {
            // 192 DPI is 200% scaling, which Main is expected to turn into zoom level -4 (144
            // gives -2 in the login test).
            Registry.SetValue(ZoomKey, "AppliedDPI", 192);
            // Closes every open FormChrome every 100 ms so the message loop in Main can end and
            // Invoke returns.
            Timer close = new Timer { Interval = 100 };
            close.Tick += (s, e) => Application.OpenForms.OfType<FormChrome>().ToList().ForEach(f => f.Close());
            close.Start();
            try
            {
                // Main is private and static, so it is found by reflection and given the three
                // arguments a normal start would pass.
                typeof(FormChrome).Assembly.GetType("ChromeSender.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "测试吧", "user1", dataPath } });
                Assert.Equal(-4, Config.ZoomLevel);
            }
            finally
            {
                close.Dispose();
                Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop\WindowMetrics", true).DeleteValue("AppliedDPI");
            }
        }

        [Fact]
        public void LoadOpensTheBoardWithTheAccountsCacheAndStatus()
        {
            ChromiumWebBrowser browser = Open(0);

            Assert.Equal("亿路通浏览器", form.Text);
            // The board name goes into kw as UTF-8 bytes percent-encoded in lowercase hex;
            // ie=utf-8 and fr=search are fixed.
            Assert.Equal("https://tieba.baidu.com/f?ie=utf-8&kw=%e6%b5%8b%e8%af%95%e5%90%a7&fr=search", browser.Address);
            Assert.NotNull(browser.RequestContext);
            // Loading creates the account's cache folder under UserCache.
            Assert.True(Directory.Exists(CacheFolder));
            StatusStrip status = form.Controls.OfType<StatusStrip>().Single();
            // The first status item names both the board and the account taken from Config.
            Assert.Equal("当前贴吧名称：测试吧，当前账号：user1", status.Items[0].Text);
        }

        [Fact]
        public void ZoomIsAppliedOnFrameLoadOnlyWhenSet()
        {
            Assert.EndsWith("缩放级别：-2", Open(-2).Text);
            // The first form is disposed here; the second, opened with zoom 0, is left to Dispose.
            form.Dispose();
            Assert.EndsWith("缩放级别：0", Open(0).Text);
        }

        [Fact]
        public void TickScrollsAndClearsTheDraftUntilAClickIsAnswered()
        {
            ChromiumWebBrowser browser = Open(0);
            List<string> scripts = new List<string>();
            object draftResult = null;
            // Records each script the page runs, writing the draft-deleting script as "draft".
            // Only that script gets an answer, draftResult; every other script gets null.
            ChromiumWebBrowser.PageAnswer = (b, script) =>
            {
                scripts.Add(script.Contains("poster_draft_delete") ? "draft" : script);
                return script.Contains("poster_draft_delete") ? new JavascriptResponse { Success = true, Result = draftResult } : null;
            };
            MethodInfo tick = typeof(FormChrome).GetMethod("scrollTimer_Tick", BindingFlags.NonPublic | BindingFlags.Instance);
            Timer timer = (Timer)typeof(FormChrome).GetField("scrollTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

            // Tick 1: draftResult is null, so it scrolls and then runs the draft script. Tick 2:
            // draftResult is 1, so it scrolls and runs the draft script again. Tick 3: it only
            // scrolls, because the draft script has answered with a value.
            tick.Invoke(form, new object[] { null, EventArgs.Empty });
            draftResult = 1;
            tick.Invoke(form, new object[] { null, EventArgs.Empty });
            tick.Invoke(form, new object[] { null, EventArgs.Empty });

            Assert.Equal(new[] { "window.scrollTo(0, 35000);", "draft", "window.scrollTo(0, 35000);", "draft", "window.scrollTo(0, 35000);" }, scripts);
            // The scroll timer stays enabled through all three ticks.
            Assert.True(timer.Enabled);
        }

        [Fact]
        public void LoadDeletesOnlyTheAccountsNumberedCacheFiles()
        {
            Directory.CreateDirectory(CacheFolder);
            // Only the names made of f_ and digits, f_000001 and f_12, are expected to go; index,
            // data_1 and xf_3 must stay.
            foreach (string name in new[] { "f_000001", "f_12", "index", "data_1", "xf_3" })
            {
                File.WriteAllText(Path.Combine(CacheFolder, name), "x");
            }

            Open(0);

            // Ordinal sorting makes the check independent of the order GetFiles returns.
            Assert.Equal(new[] { "data_1", "index", "xf_3" }, Directory.GetFiles(CacheFolder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            // DelCache on an account folder that does not exist must return without an exception;
            // nothing else is asserted.
            Config.DataPath = dataPath + "missing";
            form.DelCache();
        }
    }
}
