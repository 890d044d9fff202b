using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace synetec
{
    /// <summary>
    /// 添加或修改一条内容：tbContent 为内容，确定返回 OK，取消返回 Cancel
    /// </summary>
    public class FormDetails : Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormDetails()
        {
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.panelBottom = new Panel();
            this.buttonCancel = new Button();
            this.buttonOk = new Button();
            this.tbContent = new TextBox();
            this.panelBottom.SuspendLayout();
            base.SuspendLayout();
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonOk);
            this.panelBottom.Dock = DockStyle.Bottom;
            this.panelBottom.Location = new Point(0, 319);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new Size(514, 39);
            this.panelBottom.TabIndex = 0;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(277, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Location = new Point(162, 8);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "确定";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.tbContent.Dock = DockStyle.Fill;
            this.tbContent.Location = new Point(0, 0);
            this.tbContent.MaxLength = 0;
            this.tbContent.Multiline = true;
            this.tbContent.Name = "tbContent";
            this.tbContent.ScrollBars = ScrollBars.Both;
            this.tbContent.Size = new Size(514, 319);
            this.tbContent.TabIndex = 1;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.buttonCancel;
            base.ClientSize = new Size(514, 358);
            base.Controls.Add(this.tbContent);
            base.Controls.Add(this.panelBottom);
            this.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "FormDetails";
            base.StartPosition = FormStartPosition.CenterParent;
            this.panelBottom.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public TextBox tbContent;

        private Panel panelBottom;

        private Button buttonOk;

        private Button buttonCancel;
    }
}
