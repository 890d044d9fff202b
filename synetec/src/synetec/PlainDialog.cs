/*
 * Builds a fixed 300×100 dialog centred on its parent, titled by the constructor. Its single Close
 * button is also the CancelButton, so clicking it or pressing Esc returns Cancel.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace synetec
{
    /// <summary>
    /// 只能关闭的对话框：标题和一个“关闭”按钮，关闭时返回 Cancel
    /// </summary>
    public class PlainDialog : Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PlainDialog(string title)
        {
            this.InitializeComponent();
            this.Text = title;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.buttonClose = new Button();
            base.SuspendLayout();
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Location = new Point(112, 56);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(75, 23);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "关闭";
            this.buttonClose.UseVisualStyleBackColor = true;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.buttonClose;
            base.ClientSize = new Size(300, 100);
            base.Controls.Add(this.buttonClose);
            this.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.StartPosition = FormStartPosition.CenterParent;
            base.ResumeLayout(false);
        }

        private Button buttonClose;
    }
}
