/*
 * Checks the user's authorization with a remote server, then handles menu, dialog and hotkey
 * events for the main form. CheckAuthorization keeps sending the profile key and account password
 * until it gets a non-empty reply. It then splits the decrypted, pipe-separated reply into shared
 * GlobalState fields and the window title. The auto-send timer is off while the check runs and is
 * turned back on at the end, except on the rejection path, which returns with it still off.
 * ShowOrderDialog runs the check again after an order, and WndProc sends hotkey messages to the
 * start and stop handlers.
 */
using AppState;
using CefSharp;
using CefSharp.WinForms;
using synetec.Com;
using synetec.Properties;
using MessageDialogs;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Management;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;

namespace synetec
{
    public partial class FormMain : Form
    {
        private void CheckAuthorization(object sender, EventArgs e)
        {
            // The timer stays disabled while this check blocks the UI thread, so it cannot fire in
            // the middle of the check.
            this.autoSendTimer.Enabled = false;
            try
            {
                HttpProc httpProc = new HttpProc();
                string urlLoop = "";
                // There is no retry limit: each empty reply marks the state disconnected and
                // sleeps 3 seconds on the calling thread, so an unreachable server blocks here
                // indefinitely.
                do
                {
                    // The request is rebuilt on every pass, so each attempt carries a fresh
                    // TimeNum.
                    User request = new User {
                        UserName = GlobalState.ProfileKey,
                        Site = Resources2.StringTable.GetString(7666),
                        Token = GlobalState.AccountPassword,
                        TimeNum = HelperUtils.GetTimeNumStr()
                    };
                    string urlParam = JsonConvert.SerializeObject(request);
                    urlLoop = httpProc.GetUrlLoop(Resources2.StringTable.GetString(7680), Resources2.StringTable.GetString(7692) + HelperUtils.Encrypt(urlParam), GlobalState.DefaultText + Resources2.StringTable.GetString(25354), "", new CookieContainer());
                    if (urlLoop == "")
                    {
                        GlobalState.IsConnected = false;
                        Thread.Sleep(3000);
                    }
                }
                while (urlLoop == "");
                string message = HelperUtils.Decrypt(urlLoop);
                // Fields used: 0 is the status code, 1 the status description, 2 the profile name,
                // 4 the tick count and 5 the initialized flag; field 3 is not read. A reply with
                // fewer than six fields throws, and the catch below handles it.
                string[] strArray = message.Split(new char[] { '|' });
                string statusDM = strArray[0];
                string statusDesc = strArray[1];
                GlobalState.ProfileName = strArray[2];
                // The value is read as 100-nanosecond ticks, so "0" gives DateTime.MinValue, and
                // an out-of-range count throws into the catch.
                GlobalState.LastCheckTime = new DateTime(Convert.ToInt64(strArray[4]));
                GlobalState.IsInitialized = Convert.ToBoolean(strArray[5]);
                if (GlobalState.IsInitialized)
                {
                    this.linkLabel.Visible = true;
                }
                // On this status the method returns before the timer is re-enabled, so auto-send
                // stays off until a later check succeeds.
                if (statusDM == Resources2.StringTable.GetString(25390))
                {
                    GlobalState.IsConnected = false;
                    MessageBoxHelper.ShowMessage(Resources2.StringTable.GetString(22816) + GlobalState.ProfileKey + Resources2.StringTable.GetString(22838) + GlobalState.ProfileName + Resources2.StringTable.GetString(22872));
                    return;
                }
                GlobalState.IsConnected = true;
                base.Text = this.baseTitle + Resources2.StringTable.GetString(14878) + GlobalState.ProfileName + Resources2.StringTable.GetString(14906) + GlobalState.ProfileKey;
                // This check runs after the title is set, so the title shows the profile even when
                // the form then closes. The timer is still re-enabled at the end after Close is
                // called.
                if (statusDesc == Resources2.StringTable.GetString(25400))
                {
                    GlobalState.IsConnected = false;
                    this.autoSendTimer.Enabled = false;
                    MessageBoxHelper.ShowMessage(Resources2.StringTable.GetString(25408) + GlobalState.ProfileKey + Resources2.StringTable.GetString(25450));
                    this.Close();
                }
            }
            catch
            {
                // Any failure in the request, decryption or parsing ends up here, and the timer is
                // still turned back on afterwards.
                GlobalState.IsConnected = false;
                MessageBoxHelper.ShowMessage(Resources2.StringTable.GetString(25528));
            }
            this.autoSendTimer.Enabled = true;
        }

        private void OpenHomePage(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(GlobalState.DefaultText + Resources2.StringTable.GetString(25566));
        }

        private void CopyAndPasteA(object sender, EventArgs e)
        {
            // The text is placed on the clipboard first, so the key string that follows acts on
            // it. B and C use the same key string and differ only in the text.
            Clipboard.SetText(Resources2.StringTable.GetString(2458));
            SendKeys.Send(Resources2.StringTable.GetString(5030));
        }

        private void CopyAndPasteB(object sender, EventArgs e)
        {
            Clipboard.SetText(Resources2.StringTable.GetString(2472));
            SendKeys.Send(Resources2.StringTable.GetString(5030));
        }

        private void CopyAndPasteC(object sender, EventArgs e)
        {
            Clipboard.SetText(Resources2.StringTable.GetString(2486));
            SendKeys.Send(Resources2.StringTable.GetString(5030));
        }

        private void ShowEditPassDialog(object sender, EventArgs e)
        {
            using (FormEditPass form = new FormEditPass())
            {
                form.ShowDialog();
            }
        }

        private void ShowSupportDialog(object sender, EventArgs e)
        {
            using (FormKeFu form = new FormKeFu())
            {
                form.ShowDialog();
            }
        }

        private void ShowOrderDialog(object sender, EventArgs e)
        {
            // Only an OK result starts a new check, which ignores the null sender and arguments.
            if (new FormOrder().ShowDialog() == DialogResult.OK)
            {
                this.CheckAuthorization(null, null);
            }
        }

        private void UnregisterHotKeys(object sender, FormClosedEventArgs e)
        {
            // This releases the two hotkey ids that WndProc handles, while the window handle is
            // still valid.
            HotKey.UnregisterHotKey(base.Handle, 0x66);
            HotKey.UnregisterHotKey(base.Handle, 0x67);
        }

        protected override void WndProc(ref Message m)
        {
            // 0x312 is WM_HOTKEY, and WParam holds the hotkey id. Each action runs only while its
            // button is enabled, so a hotkey cannot start or stop in a state where the button
            // could not.
            if (m.Msg == 0x312)
            {
                switch (m.WParam.ToInt32())
                {
                    case 0x66:
                        if (this.startButton.Enabled)
                        {
                            this.OnStartClick(null, null);
                        }
                        break;

                    case 0x67:
                        if (this.stopButton.Enabled)
                        {
                            this.OnStopClick(null, null);
                        }
                        break;
                }
            }
            // Every message, including hotkeys, still goes to the base handler.
            base.WndProc(ref m);
        }

        private void ShowPromoDialog(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (FormTuiGuang form = new FormTuiGuang())
            {
                form.ShowDialog();
            }
        }

        private void ShowSystemDialog(object sender, EventArgs e)
        {
            using (FormSys form = new FormSys())
            {
                form.ShowDialog();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
