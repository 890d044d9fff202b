/*
 * Shows the purchase dialog: a PlainDialog titled 购买授权 with an added 未付款 status label. Its only
 * button is the inherited Close, so it always ends with Cancel.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace synetec
{
    /// <summary>
    /// 购买授权：没有付款，所以只能以取消关闭，从不返回 OK
    /// </summary>
    public class FormOrder : PlainDialog
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormOrder()
            : base("购买授权")
        {
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.labelState = new Label();
            base.SuspendLayout();
            this.labelState.AutoSize = true;
            this.labelState.Location = new Point(24, 24);
            this.labelState.Name = "labelState";
            this.labelState.TabIndex = 1;
            this.labelState.Text = "未付款";
            base.Controls.Add(this.labelState);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private Label labelState;
    }
}
