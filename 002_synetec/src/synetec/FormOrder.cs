using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace synetec
{
    /// <summary>
    /// 购买授权：没有付款，所以只能以取消关闭，从不返回 OK
    /// </summary>
    public class FormOrder : Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormOrder()
        {
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.buttonClose = new Button();
            this.labelState = new Label();
            base.SuspendLayout();
            this.labelState.AutoSize = true;
            this.labelState.Location = new Point(24, 24);
            this.labelState.Name = "labelState";
            this.labelState.TabIndex = 1;
            this.labelState.Text = "未付款";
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
            base.Controls.Add(this.labelState);
            this.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "FormOrder";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "购买授权";
            base.ResumeLayout(false);
        }

        private Button buttonClose;

        private Label labelState;
    }
}
