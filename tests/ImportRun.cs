using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AppState;
using synetec;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main window's title import. Its worker ends the process when the run fails, so it runs in
    /// a process of its own: Tests.exe import &lt;file&gt;.
    /// </summary>
    public class ImportRun
    {
        [STAThread]
        private static void Main(string[] args)
        {
            GlobalState.ProfileKey = "import";
            using (FormLogin login = new FormLogin())
            {
                login.CreateDb();
            }
            using (FormMain form = new FormMain())
            {
                Ui.Answering(form.Show);
                Ui.Field<OpenFileDialog>(form, "importDialog").FileName = args[1];
                Ui.Answering(Ui.Field<ToolStripMenuItem>(form, "importMenuItem").PerformClick, dialog =>
                {
                    Button open = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Open");
                    open?.PerformClick();
                    return open == null ? DialogResult.None : dialog.DialogResult;
                });
            }
        }

        [Fact]
        public void ImportEntryRunsTheFileImportOnTheProgressDialog()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "标题一\r\n\r\n标题二\r\n", Encoding.UTF8);
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tests.exe") + "\" import \"" + file + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            };
            using (Process run = Process.Start(start))
            {
                string output = run.StandardOutput.ReadToEnd() + run.StandardError.ReadToEnd();
                Assert.True(run.WaitForExit(60000));
                File.Delete(file);

                // The picked file goes to ImportFileLines on the progress dialog's worker, which gets
                // as far as the titles query: that query is hidden, so the run ends there.
                Assert.Contains("at DataSync.DataSyncService.ImportFileLines", output);
                Assert.Contains("near \"" + Resources2.StringTable.Get(2194) + "\": syntax error", output);
            }
        }
    }
}
