/*
 * Shows a modal progress dialog that runs a caller-supplied ThreadStart on a background thread
 * once the form loads. The worker reports text, progress, errors and completion through public
 * methods that check InvokeRequired and run a matching *Method on the UI thread. Completion closes
 * the dialog with OK, while errors and the stop button end it with Cancel. Closing the form aborts
 * the worker. ShowWait switches to a timer-driven marquee until a determinate value arrives.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;


namespace synetec
{
    public class FormProcess : Form
    {

        


        /// <summary>
        /// Must be assigned through TdStart before the form loads, because Start hands it straight
        /// to the Thread constructor.
        /// </summary>
        private ThreadStart threadStart = null;
        /// <summary>
        /// Created by Start. It stays null if the form never loaded, which the FormClosed catch
        /// absorbs.
        /// </summary>
        private Thread workThread = null;

        public ThreadStart TdStart
        {
            get { return threadStart; }
            set { threadStart = value; }
        }

        /// <summary>
        /// Optional callback that the stop button runs after aborting the worker.
        /// </summary>
        public MethodInvoker StopProcess;
        private FormMain mainForm = null;
        public FormMain MainForm
        {
            get { return mainForm; }
            set { mainForm = value; }
        }

        private bool showTip = false;
        private System.Windows.Forms.Label m_lblMsg;
        private System.Windows.Forms.ProgressBar m_ProcessBar;
        private System.Windows.Forms.Button m_btnStop;
        public bool BShowTip
        {
            get { return showTip; }
            set { showTip = value; }
        }
        public bool BShowStop
        {
            get { return m_btnStop.Visible; }
            set { m_btnStop.Visible = value; }
        }
        public FormProcess()
        {
            components = null;
            InitializeComponent();
            showTip = true;
        }

        /// <summary>
        /// Invoke is synchronous, so a calling worker waits until the dialog has shown the message
        /// and closed.
        /// </summary>
        public void ErrorProc(string str)
        {
            if (this.InvokeRequired)
            {
                Invoke(new InvokDelegate.ErrorProcHandler(ErrorProcMethod), str);
            }
            else
            {
                ErrorProcMethod(str);
            }
        }
        public void ErrorProcMethod(string str)
        {
            m_lblMsg.Text = str;
            DialogResult = DialogResult.Cancel;
            Close();
        }
        public void SetText(string str)
        {
            if (this.InvokeRequired)
            {
                Invoke(new InvokDelegate.StringHandler(SetTextMethod), str);
            }
            else
            {
                SetTextMethod(str);
            }
        }
        private void SetTextMethod(string str)
        {
            m_lblMsg.Text = str;
        }
        private void ShowStop(bool str)
        {
            if (this.InvokeRequired)
            {
                Invoke(new InvokDelegate.BooleanHandler(ShowStopMethod), str);
            }
            else
            {
                ShowStopMethod(str);
            }
        }
        private void ShowStopMethod(bool b)
        {
            m_btnStop.Visible = b;
        }
        /// <summary>
        /// Called by the worker when it finishes. Invoke blocks it until the dialog has closed with
        /// OK.
        /// </summary>
        public void Complete()
        {
            if (this.InvokeRequired)
            {
                Invoke(new InvokDelegate.CompleteHandler(CompleteMethod));
            }
            else
            {
                CompleteMethod();
            }
        }
        public void CompleteMethod()
        {
            // Disabling the timer first keeps marquee ticks from touching the bar after the form
            // closes.
            m_WaitTimer.Enabled = false;
            DialogResult = DialogResult.OK;
            Close();
        }
        public void Start()
        {

            workThread = new Thread(threadStart);
            // A background thread does not keep the process alive if the dialog goes away.
            workThread.IsBackground = true;
            workThread.Start();
        }
        /// <summary>
        /// Any exception from the invoke or the update is swallowed, for example when the form has
        /// already closed.
        /// </summary>
        public void SetProcessValue(int value, int maxValue, string str)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    Invoke(new InvokDelegate.SetProcessValueHandler(SetProcessValueMethod), value, maxValue, str);
                }
                else
                {
                    SetProcessValueMethod(value, maxValue, str);
                }
            }
            catch { }
        }
        private void SetProcessValueMethod(int value, int maxValue, string str)
        {
            // Raising the maximum keeps Value within range. For example, value 120 with max 100
            // gives a full bar with Maximum 120.
            if (value > maxValue)
                maxValue = value;
            // A determinate update ends marquee mode, so ticks no longer overwrite the value.
            m_WaitTimer.Enabled = false;
            m_ProcessBar.Style = ProgressBarStyle.Blocks;
            m_ProcessBar.Maximum = maxValue;
            m_ProcessBar.Value = value;
            m_lblMsg.Text = str;
        }
        private void InvokeStopProcess()
        {
            if (StopProcess != null)
            {
                StopProcess();
            }
        }
        /// <summary>
        /// Starting on Load means the worker runs only once the dialog is being shown.
        /// </summary>
        private void FormProcess_Load(object sender, EventArgs e)
        {
            Start();
        }
        private void FormProcess_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The empty catch also covers a null workThread when Start never ran.
                workThread.Abort();
            }
            catch { }
        }
        private void StopProcess_Click(object sender, EventArgs e)
        {
            if (workThread != null)
            {
                try
                {
                    workThread.Abort();
                }
                catch { }
            }
            // A stopped run closes the dialog as a failure, as ErrorProcMethod does.
            InvokeStopProcess();
            DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// Re-invokes itself on the UI thread, then resets the range to 0..100 for Timer_Tick.
        /// </summary>
        public void ShowWait()
        {
            if (this.InvokeRequired)
            {
                Invoke(new MethodInvoker(ShowWait));
            }
            else
            {
                m_ProcessBar.Style = ProgressBarStyle.Marquee;
                m_ProcessBar.Minimum = 0;
                m_ProcessBar.Value = 0;
                m_ProcessBar.Maximum = 100;
                m_WaitTimer.Enabled = true;
            }
        }
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Steps by 20: 0, 20, 40, 60, 80, 100, then wraps back to 20, never 0.
            if (m_ProcessBar.Value < m_ProcessBar.Maximum)
                m_ProcessBar.Value += 20;
            else
                m_ProcessBar.Value = 20;
        }
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Lays out the label, bar and stop button. The button stays hidden until BShowStop is set,
        /// and Load and FormClosed drive the worker's lifetime.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProcess));
            this.m_lblMsg = new System.Windows.Forms.Label();
            this.m_ProcessBar = new System.Windows.Forms.ProgressBar();
            this.m_btnStop = new System.Windows.Forms.Button();
            this.m_WaitTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // m_lblMsg
            // 
            this.m_lblMsg.AutoSize = true;
            this.m_lblMsg.Location = new System.Drawing.Point(25, 22);
            this.m_lblMsg.Name = "m_lblMsg";
            this.m_lblMsg.Size = new System.Drawing.Size(0, 12);
            this.m_lblMsg.TabIndex = 0;
            // 
            // m_ProcessBar
            // 
            this.m_ProcessBar.Location = new System.Drawing.Point(28, 49);
            this.m_ProcessBar.Name = "m_ProcessBar";
            this.m_ProcessBar.Size = new System.Drawing.Size(371, 20);
            this.m_ProcessBar.TabIndex = 1;
            // 
            // m_btnStop
            // 
            this.m_btnStop.Location = new System.Drawing.Point(329, 84);
            this.m_btnStop.Name = "m_btnStop";
            this.m_btnStop.Size = new System.Drawing.Size(70, 23);
            this.m_btnStop.TabIndex = 2;
            this.m_btnStop.Text = "停止…";
            this.m_btnStop.UseVisualStyleBackColor = true;
            this.m_btnStop.Visible = false;
            this.m_btnStop.Click += new System.EventHandler(this.StopProcess_Click);
            // 
            // m_WaitTimer
            // 
            this.m_WaitTimer.Tick += new System.EventHandler(this.Timer_Tick);
            //
            // FormProcess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(426, 128);
            this.Controls.Add(this.m_btnStop);
            this.Controls.Add(this.m_ProcessBar);
            this.Controls.Add(this.m_lblMsg);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("FormResource_32bit.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProcess";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "请稍候…";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormProcess_FormClosed);
            this.Load += new System.EventHandler(this.FormProcess_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Timer m_WaitTimer;

    }
}
