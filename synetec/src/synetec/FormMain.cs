/*
 * The main window manages three stores through DataAccess: content snippets listed in
 * contentListView, titles bound to TitleGrid, and one text shown in suiJiTextBox. Long jobs such
 * as batch import, file import and shuffle are set up the same way. A DataSyncService has its
 * status, progress, busy and completion callbacks wired to a FormProcess dialog, which runs one
 * service method through TdStart and reloads the grid when it closes with OK. UpLoadImg and
 * PostRequest make the HTTP calls, and UpLoadImg posts with cookies from the cookie file of the
 * chosen entry in TieBaUserList. Login adds accounts to that list, hotkeys are registered on load,
 * and autoSendTimer is switched by Start and Stop.
 */
namespace synetec
{
    using AppState;
    using DataSync;
    using synetec.Com;
    using synetec.InvokDelegate;
    using MessageDialogs;
    using System;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    public partial class FormMain : Form
    {
        /// <summary>
        /// Uploads a local file and returns the width, height and address parsed from the reply. It
        /// returns null if any step throws, for example when the account list is empty, the cookie
        /// file is missing, or the width or height text is not a number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Img UpLoadImg(string fileName)
        {
            try
            {
                // An out-of-range selectedUserIndex or -1 falls back to the first account, so
                // index 3 with 2 accounts uses account 0.
                int index;
                if ((this.selectedUserIndex >= this.TieBaUserList.Count) || (this.selectedUserIndex == -1))
                {
                    index = 0;
                }
                else
                {
                    index = this.selectedUserIndex;
                }
                string referer = Resources2.StringTable.GetString(0x5bbc);
                HttpProc proc = new HttpProc();
                // This first request sends the form's cookieStr, not an account cookie file. The
                // text between two markers in its reply becomes tbs, which is later placed in the
                // upload URL.
                string htmlCode = proc.GetUrlAjax(Resources2.StringTable.GetString(0x36b8), "", Resources2.StringTable.GetString(0x5c68), referer, this.cookieStr);
                string tbs = HelperUtils.CutFixed(htmlCode, Resources2.StringTable.GetString(0x5cbc), Resources2.StringTable.GetString(0x24c));
                wwHttp http = new wwHttp();
                http.WebEncode = Encoding.UTF8;
                http.PostMode = 2;
                string dataPath = this.TieBaUserList[index].DataPath;
                // The upload itself carries the selected account's cookies from its file, so the
                // two requests take their cookies from different sources.
                http.Cookies = this.GetCookieFromCookieFile(dataPath);
                http.AddPostFile(Resources2.StringTable.GetString(0x5cce), fileName);
                http.Referer = referer;
                Random random = new Random(Environment.TickCount);
                // Random.Next excludes its upper bound, so the value lies in 2270000..2273735 and
                // is written into the URL in decimal.
                int newguid32 = random.Next(0x22a330, 0x22b1c8);
                string reply = http.GetUrl(Resources2.StringTable.GetString(0x5cda) + tbs + Resources2.StringTable.GetString(0x452c) + newguid32.ToString() + Resources2.StringTable.GetString(0x5d3a));
                reply = HelperUtils.ReplaceTrim(reply);
                Img img = new Img();
                // Each field is cut from the reply after ReplaceTrim. If a marker is missing, the
                // cut text fails Convert.ToInt32 and the catch returns null.
                img.Width = Convert.ToInt32(HelperUtils.CutFixed(reply, Resources2.StringTable.GetString(0x5d8a), Resources2.StringTable.GetString(0x252)));
                img.Height = Convert.ToInt32(HelperUtils.CutFixed(reply, Resources2.StringTable.GetString(0x5dac), Resources2.StringTable.GetString(0x252)));
                // The cut address has one table substring replaced by another before it is stored.
                img.Url = HelperUtils.CutFixed(reply, Resources2.StringTable.GetString(0x5dd0), Resources2.StringTable.GetString(0x24c)).Replace(Resources2.StringTable.GetString(0x4d20), Resources2.StringTable.GetString(0xcb8));
                return img;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Joins fixed table lines with AppendLine, inserting tableName once and authory in four
        /// lines. Trim removes the final line break and any surrounding whitespace.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string BuildPageText(string tableName, string title, string authory, string date)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(Resources2.StringTable.GetString(0x5dec));
            builder.AppendLine(Resources2.StringTable.GetString(0x5e54));
            builder.AppendLine(Resources2.StringTable.GetString(0x5ec0));
            builder.AppendLine(Resources2.StringTable.GetString(0x5ed4));
            builder.AppendLine(Resources2.StringTable.GetString(0x5eea) + tableName + Resources2.StringTable.GetString(0x5f0c));
            builder.AppendLine(Resources2.StringTable.GetString(0x5f32));
            builder.AppendLine(Resources2.StringTable.GetString(0x5f4a));
            builder.AppendLine(Resources2.StringTable.GetString(0x5eea) + authory + Resources2.StringTable.GetString(0x5f0c));
            builder.AppendLine(Resources2.StringTable.GetString(0x5f5e));
            builder.AppendLine(Resources2.StringTable.GetString(0x5f72));
            builder.AppendLine(Resources2.StringTable.GetString(0x5f84) + authory + Resources2.StringTable.GetString(0x5f0c));
            builder.AppendLine(Resources2.StringTable.GetString(0x5fa8));
            builder.AppendLine(Resources2.StringTable.GetString(0x5ed4));
            builder.AppendLine(Resources2.StringTable.GetString(0x5eea) + authory + Resources2.StringTable.GetString(0x5f0c));
            builder.AppendLine(Resources2.StringTable.GetString(0x5fbe));
            builder.AppendLine(Resources2.StringTable.GetString(0x5fd4));
            builder.AppendLine(Resources2.StringTable.GetString(0x5fea));
            return builder.ToString().Trim();
        }

        /// <summary>
        /// Posts data and returns the decoded body, or an empty string on any exception. That
        /// includes a timeout, so callers cannot tell a failure from an empty reply.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string PostRequest(string url, string data, string contentType, string refererUrl, bool openProxy, Encoding encode)
        {
            // ASCIIEncoding turns every character above 0x7F into '?', so data reaches the server
            // intact only if it is already ASCII, such as URL-encoded form text.
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] bytes = encoding.GetBytes(data);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            Stream responseStream = null;
            HttpWebResponse response = null;
            try
            {
                request.Method = Resources2.StringTable.GetString(0x1e00);
                request.UserAgent = Resources2.StringTable.GetString(0x6008);
                request.Referer = refererUrl;
                request.ProtocolVersion = new Version(Resources2.StringTable.GetString(0x601a));
                // Only an exactly empty contentType gets the table default. Null is not equal to
                // "" and is passed through.
                request.ContentType = contentType == "" ? Resources2.StringTable.GetString(0x6024) : contentType;
                // The 10000 ms timeout covers both GetRequestStream and GetResponse.
                request.Timeout = 10000;
                request.ContentLength = bytes.Length;
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(bytes, 0, bytes.Length);
                requestStream.Close();
                response = (HttpWebResponse)request.GetResponse();
                responseStream = response.GetResponseStream();
                // The body is decoded with the caller's encode, which is separate from the ASCII
                // used for the request bytes.
                return new StreamReader(responseStream, encode).ReadToEnd();
            }
            catch
            {
                return "";
            }
            finally
            {
                // The finally block runs after the return value has been read, so closing the
                // response here does not cut the body short.
                if (response != null)
                {
                    response.Close();
                    response = null;
                }
                if (request != null)
                {
                    request.Abort();
                    request = null;
                }
            }
        }

        /// <summary>
        /// Two dialogs run in sequence. FormShouDong collects the items and template, then
        /// FormProcess runs ApplyTemplate on them and reports progress.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBatchImportClick(object sender, EventArgs e)
        {
            using (FormShouDong form = new FormShouDong())
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    DataSyncService mc = new DataSyncService();
                    using (FormProcess fp = new FormProcess())
                    {
                        // Items, template and all four callbacks are set before ShowDialog so the
                        // job sees them from its first step. The template text is trimmed.
                        mc.SetItems(form.SdItems);
                        mc.SetTemplate(form.templateTextBox.Text.Trim());
                        mc.StatusCallback = new StringHandler(fp.SetText);
                        mc.CompletedCallback = new CompleteHandler(fp.Complete);
                        mc.ProgressCallback = new SetProcessValueHandler(fp.SetProcessValue);
                        mc.BusyCallback = new WaitHandler(fp.ShowWait);
                        fp.Text = Resources2.StringTable.GetString(0x606a);
                        fp.TdStart = new ThreadStart(mc.ApplyTemplate);
                        if (fp.ShowDialog() == DialogResult.OK)
                        {
                            // The title grid is reloaded only when the progress dialog closes with
                            // OK.
                            this.ReloadTitles();
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRandomClick(object sender, EventArgs e)
        {
            // The dialog is shown modally and receives this form as MainForm.
            FormSuiJi fs = new FormSuiJi();
            fs.MainForm = this;
            fs.ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCopyClick(object sender, EventArgs e)
        {
            // Places a fixed table string on the clipboard, then sends a fixed key sequence to
            // whichever control has focus.
            Clipboard.SetText(Resources2.StringTable.GetString(0x13d2));
            SendKeys.Send(Resources2.StringTable.GetString(0x13a6));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnExportClick(object sender, EventArgs e)
        {
            // Export runs only while GlobalState.IsEnabled is set; otherwise a fixed message is
            // shown and no file dialog opens.
            if (!GlobalState.IsEnabled)
            {
                MessageBox.Show(Resources2.StringTable.GetString(0x6092), Resources2.StringTable.GetString(0x3722));
            }
            else if (this.exportDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string text = "";
                    foreach (DataGridViewRow row in this.TitleGrid.Rows)
                    {
                        // Column 1 of every grid row is appended with a separator after it, and
                        // the Trim below drops the trailing one. A null cell throws, and the catch
                        // reports the error.
                        text = text + row.Cells[1].Value.ToString() + Resources2.StringTable.GetString(0x40b8);
                    }
                    text = text.Trim();
                    // Encoding.Default writes the file in the system's ANSI code page.
                    File.WriteAllText(this.exportDialog.FileName, text, Encoding.Default);
                    MessageBoxHelper.ShowMessage(Resources2.StringTable.GetString(0x60c6));
                }
                catch (Exception exception)
                {
                    MessageBoxHelper.ShowMessage(Resources2.StringTable.GetString(0x60d4) + exception.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Has the same IsEnabled gate as export, plus a yes/no confirmation. It then runs
        /// ShuffleRows through the progress dialog and reloads titles on OK.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnShuffleClick(object sender, EventArgs e)
        {
            if (!GlobalState.IsEnabled)
            {
                MessageBox.Show(Resources2.StringTable.GetString(0x6092), Resources2.StringTable.GetString(0x3722));
            }
            else if (MessageBoxHelper.ConfirmYesNo(Resources2.StringTable.GetString(0x60ec)) == DialogResult.Yes)
            {
                DataSyncService mc = new DataSyncService();
                using (FormProcess fp = new FormProcess())
                {
                    mc.StatusCallback = new StringHandler(fp.SetText);
                    mc.CompletedCallback = new CompleteHandler(fp.Complete);
                    mc.ProgressCallback = new SetProcessValueHandler(fp.SetProcessValue);
                    mc.BusyCallback = new WaitHandler(fp.ShowWait);
                    fp.Text = Resources2.StringTable.GetString(0x611a);
                    fp.TdStart = new ThreadStart(mc.ShuffleRows);
                    if (fp.ShowDialog() == DialogResult.OK)
                    {
                        this.ReloadTitles();
                    }
                }
            }
        }

        /// <summary>
        /// Brings the window back from the tray by making it visible, restoring its normal size,
        /// putting it in the taskbar and activating it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTrayRestore(object sender, EventArgs e)
        {
            base.Visible = true;
            base.WindowState = FormWindowState.Normal;
            this.ShowInTaskbar = true;
            base.Activate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnExitClick(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Invoke marshals the balloon onto the UI thread and blocks the calling thread until it is
        /// shown. It throws if the form's handle has not been created yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowFesh(string str)
        {
            base.Invoke(new StringHandler(this.ShowFeshMethod), new object[] { str });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowFeshMethod(string str)
        {
            // The balloon title wraps balloonTitle between table strings. ShowDelMethod differs
            // only in the suffix, and 100 is the timeout in milliseconds.
            this.trayIcon.ShowBalloonTip(100, Resources2.StringTable.GetString(0x613c) + this.balloonTitle + Resources2.StringTable.GetString(0x6146), str, ToolTipIcon.Info);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowDel(string str)
        {
            base.Invoke(new StringHandler(this.ShowDelMethod), new object[] { str });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowDelMethod(string str)
        {
            this.trayIcon.ShowBalloonTip(100, Resources2.StringTable.GetString(0x613c) + this.balloonTitle + Resources2.StringTable.GetString(0x6158), str, ToolTipIcon.Info);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnToolStripPaint(object sender, PaintEventArgs e)
        {
            // Assumes sender is a ToolStrip; any other sender gives null and a
            // NullReferenceException on the next line.
            ToolStrip strip = sender as ToolStrip;
            if (strip.RenderMode == ToolStripRenderMode.System)
            {
                // In System render mode, painting is clipped to exclude the strip's bottom 2 pixel
                // rows.
                Rectangle clipRectangle = new Rectangle(0, 0, strip.Width, strip.Height - 2);
                e.Graphics.SetClip(clipRectangle);
            }
        }

        /// <summary>
        /// Rebuilds the snippet list from the table. Each snippet is stripped of HTML with one
        /// substring removed, and rows whose result is empty are skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadDetails()
        {
            this.contentListView.Items.Clear();
            DataAccess access = new DataAccess();
            DataTable table = access.GetTable(Resources2.StringTable.GetString(0x616a));
            foreach (DataRow row in table.Rows)
            {
                string content = row[Resources2.StringTable.GetString(0x3896)].ToString();

                String text = HelperUtils.ClearHTML(content).Replace(Resources2.StringTable.GetString(0x40cc), "");
                if (text == "")
                {
                    continue;
                }
                // The shown text comes from a separate CheckHTML and ReplaceTrim pass with four
                // substring replacements, and is then cut to 50 characters.
                string html = HelperUtils.CheckHTML(content);
                string compact = HelperUtils.ReplaceTrim(html);
                string display = compact.Replace(Resources2.StringTable.GetString(0x40cc), Resources2.StringTable.GetString(0x172)).Replace(Resources2.StringTable.GetString(0x6198), Resources2.StringTable.GetString(0x61a4))
                    .Replace(Resources2.StringTable.GetString(0x61aa), Resources2.StringTable.GetString(0x61b6))
                    .Replace(Resources2.StringTable.GetString(0x61bc), Resources2.StringTable.GetString(0x61ca));

                string shortText = HelperUtils.CutLen(display, 50);

                // Image index 0 gives every item the same icon.
                ListViewItem item = new ListViewItem(shortText, 0);
                // Tag keeps the row's key column. EditDetail and DeleteSelected append it to their
                // SQL, so it must stay the raw key value.
                item.Tag = row[Resources2.StringTable.GetString(0x3fa6)];
                this.contentListView.Items.Add(item);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAddClick(object sender, EventArgs e)
        {
            // Passes null sender and args because AddDetail, EditDetail and DeleteSelected ignore
            // both.
            this.AddDetail(null, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEditClick(object sender, EventArgs e)
        {
            this.EditDetail(null, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDeleteClick(object sender, EventArgs e)
        {
            this.DeleteSelected(null, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnClearAllClick(object sender, EventArgs e)
        {
            // After confirmation, this runs the same fixed statement as OnResetClick and reloads
            // the list.
            if (MessageBoxHelper.ConfirmYesNo(Resources2.StringTable.GetString(0x61d0)) == DialogResult.Yes)
            {
                DataAccess access = new DataAccess();
                access.RunSql(Resources2.StringTable.GetString(0x61e2));
                this.LoadDetails();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddDetail(object sender, EventArgs e)
        {
            // Opens an empty FormDetails and, on OK, stores its text as a new row.
            FormDetails details = new FormDetails();
            details.Text = Resources2.StringTable.GetString(0x620c);
            if (details.ShowDialog() == DialogResult.OK)
            {
                DataAccess access = new DataAccess();
                // Builder opens a row on the table, the content field is set on access.dr, and
                // BuilderClose commits it. The field must be set between those two calls.
                access.Builder(Resources2.StringTable.GetString(0x616a));
                access.dr[Resources2.StringTable.GetString(0x3896)] = details.tbContent.Text;
                access.BuilderClose();
                this.LoadDetails();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EditDetail(object sender, EventArgs e)
        {
            // With nothing selected, a message is shown and focus returns to the list.
            if (this.contentListView.SelectedItems.Count == 0)
            {
                MessageBoxHelper.ShowMessage(Resources2.StringTable.GetString(0x621c));
                this.contentListView.Focus();
            }
            else
            {
                DataAccess access = new DataAccess();
                ListViewItem item = this.contentListView.SelectedItems[0];
                // Only the first selected item is edited. Its key is concatenated into the row
                // condition here and reused unchanged for BuilderEdit.
                string key = item.Tag.ToString();
                DataRow row = access.GetRow(Resources2.StringTable.GetString(0x6236) + key);
                using (FormDetails details = new FormDetails())
                {
                    details.Text = Resources2.StringTable.GetString(0x6278);
                    string content = row[Resources2.StringTable.GetString(0x3896)].ToString();
                    details.tbContent.Text = content;
                    // Cancelling leaves the row untouched. On OK the content field is replaced
                    // between BuilderEdit and BuilderEditClose, then the list is rebuilt.
                    if (details.ShowDialog() == DialogResult.OK)
                    {
                        access.BuilderEdit(Resources2.StringTable.GetString(0x6236) + key);
                        access.dr[Resources2.StringTable.GetString(0x3896)] = details.tbContent.Text;
                        access.BuilderEditClose();
                        this.LoadDetails();
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteSelected(object sender, EventArgs e)
        {
            if (this.contentListView.SelectedItems.Count == 0)
            {
                MessageBoxHelper.ShowMessage(Resources2.StringTable.GetString(0x6288));
                this.contentListView.Focus();
            }
            else if (MessageBoxHelper.ConfirmYesNo(Resources2.StringTable.GetString(0x62a2)) == DialogResult.Yes)
            {
                DataAccess access = new DataAccess();
                // Runs one delete statement per selected item, each built from its Tag key. The
                // list is reloaded once after all of them.
                foreach (ListViewItem item in this.contentListView.SelectedItems)
                {
                    access.RunSql(Resources2.StringTable.GetString(0x62ba) + item.Tag.ToString());
                }
                this.LoadDetails();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnItemDoubleClick(object sender, MouseEventArgs e)
        {
            this.EditDetail(null, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // F12 shows LastResult, or a fixed message when it is empty.
            if (e.KeyCode == Keys.F12)
            {
                if (this.LastResult != "")
                {
                    MessageBox.Show(this.LastResult);
                }
                else
                {
                    MessageBox.Show(Resources2.StringTable.GetString(0x62f8));
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnResize(object sender, EventArgs e)
        {
            // Keeps the single column as wide as the list minus 25 pixels.
            this.contentListView.Columns[0].Width = this.contentListView.Width - 25;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLoginClick(object sender, EventArgs e)
        {
            using (FormBaiduLogin login = new FormBaiduLogin())
            {
                if (login.ShowDialog() == DialogResult.OK)
                {
                    // The account's cookies are kept where GetCookieFromCookieFile reads them.
                    this.TieBaUserList.Add(new TieBaUser { UserName = login.UserName, DataPath = login.DataPath });
                    // GetCookieContainerStr turns the login cookies into text, and WriteAllText
                    // replaces any earlier file. The Cookie\dataPath folder must already exist, or
                    // DirectoryNotFoundException is thrown.
                    File.WriteAllText(this.CookieFile(login.DataPath), new HttpProc().GetCookieContainerStr(login.Cookie));
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Shuts down CefSharp while the window closes. No browser can be created in this
            // process afterwards.
            CefSharp.Cef.Shutdown();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnResetClick(object sender, EventArgs e)
        {
            DataAccess access = new DataAccess();
            // Unlike OnClearAllClick, this clears the snippets without asking for confirmation.
            access.RunSql(Resources2.StringTable.GetString(0x61e2));
            this.LoadDetails();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FormMain_Load(object sender, EventArgs e)
        {
            // baseTitle is saved first so the designer's caption is kept before anything changes
            // Text.
            this.baseTitle = base.Text;
            // Loads the snippet list, title grid and the single text in that order on every start.
            this.LoadDetails();
            this.ReloadTitles();
            this.LoadSuiJi();
            // The ids that WndProc answers: 0x66 starts, 0x67 stops; UnregisterHotKeys frees them.
            HotKey.RegisterHotKey(base.Handle, 0x66, HotKey.KeyModifiers.Ctrl, Keys.F9);
            HotKey.RegisterHotKey(base.Handle, 0x67, HotKey.KeyModifiers.Ctrl, Keys.F10);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReloadTitles()
        {
            DataAccess access = new DataAccess();
            // Rebinding DataSource replaces the whole grid with a fresh table.
            this.TitleGrid.DataSource = access.GetTable(Resources2.StringTable.GetString(2194));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadSuiJi()
        {
            DataAccess access = new DataAccess();
            // Reads one column of one fetched row. If GetRow returns no row, this line throws.
            this.suiJiTextBox.Text = access.GetRow(Resources2.StringTable.GetString(14448))[Resources2.StringTable.GetString(23352)].ToString();
        }

        /// <summary>
        /// The cookies of a logged-in account, kept in its browser folder Cookie\dataPath in the
        /// "name=value;" form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCookieFromCookieFile(string dataPath)
        {
            return File.ReadAllText(this.CookieFile(dataPath));
        }

        private string CookieFile(string dataPath)
        {
            return Application.StartupPath + @"\Cookie\" + dataPath + @"\cookie.txt";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnImportFileClick(object sender, EventArgs e)
        {
            // On cancel nothing runs. Otherwise the picked file is processed line by line through
            // the progress dialog.
            if (this.importDialog.ShowDialog() == DialogResult.OK)
            {
                DataSyncService mc = new DataSyncService();
                using (FormProcess fp = new FormProcess())
                {
                    // Wired as OnBatchImportClick wires its import; the run reads the picked file.
                    mc.SourceFilePath = this.importDialog.FileName;
                    mc.StatusCallback = new StringHandler(fp.SetText);
                    mc.CompletedCallback = new CompleteHandler(fp.Complete);
                    mc.ProgressCallback = new SetProcessValueHandler(fp.SetProcessValue);
                    mc.BusyCallback = new WaitHandler(fp.ShowWait);
                    fp.Text = "导入标题";
                    // ImportFileLines is the method the progress dialog runs. Titles reload only
                    // when the dialog closes with OK.
                    fp.TdStart = new ThreadStart(mc.ImportFileLines);
                    if (fp.ShowDialog() == DialogResult.OK)
                    {
                        this.ReloadTitles();
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnStartClick(object sender, EventArgs e)
        {
            // Start and Stop flip the two buttons so only one is enabled, and autoSendTimer
            // follows the same state.
            this.startButton.Enabled = false;
            this.stopButton.Enabled = true;
            this.autoSendTimer.Enabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnStopClick(object sender, EventArgs e)
        {
            // Stopping disables the timer so it raises no further ticks. Work already under way is
            // not interrupted here.
            this.startButton.Enabled = true;
            this.stopButton.Enabled = false;
            this.autoSendTimer.Enabled = false;
        }
    }
}
