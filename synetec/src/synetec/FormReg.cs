/*
 * Runs a sign-up dialog that downloads a captcha image when it loads and again on each click of
 * the picture. The register handler checks the nine text boxes in tab order and packs them with
 * the machine code into a User object. It then serializes that object to JSON, encrypts it and
 * sends it through HttpProc. The reply is decrypted and shown, then searched for fixed texts to
 * choose between closing with OK, refreshing the captcha, or also selecting the captcha box.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using synetec.Com;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Net;
using System.Resources;

namespace synetec
{
    /// <summary>
    /// Modal sign-up dialog. The register handler validates the fields, sends them to the server
    /// and sets DialogResult.OK only when the reply contains the success text. Otherwise the dialog
    /// stays open with a new captcha.
    /// </summary>
    public class FormReg : System.Windows.Forms.Form
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FormReg()
        {
            // This must exist before the Load event, because Load fetches the first captcha
            // through it.
            cookieContainer = new System.Net.CookieContainer();


            components = null;

            // Builds the controls and hooks the Load, register Click and picture Click handlers,
            // so no handler can run before this call returns.
            InitializeComponent();

        }

        /// <summary>
        /// Both the captcha image request and the registration request use this one container, so
        /// cookies set while fetching the captcha are sent with the registration. Keep a single
        /// instance for the life of the form.
        /// </summary>
        private System.Net.CookieContainer cookieContainer;

        /// <summary>
        /// Runs on a Register click and also on Enter, because InitializeComponent makes
        /// btnRegister the form's AcceptButton.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnRegister_Click(object sender, System.EventArgs e)
        {
            // Any exception in validation, the request or the decryption shows one generic message
            // and leaves the dialog open.
            try
            {
                // Checks run in the order the fields appear. The first failure shows its message,
                // focuses that field and stops, so nothing is sent.
                if (!System.Text.RegularExpressions.Regex.IsMatch(tbUserName.Text, Resources2.StringTable.GetString(7974)))
                {
                    MessageDialogs.MessageBoxHelper.ShowMessage(Resources2.StringTable.GetString(8004));
                    tbUserName.Focus();
                    return;
                }
                // Regex.IsMatch succeeds when the pattern matches any part of the text, so a
                // whole-field rule depends on the pattern being anchored.
                if (!System.Text.RegularExpressions.Regex.IsMatch(tbUserPass.Text, Resources2.StringTable.GetString(7562)))
                {
                    MessageDialogs.MessageBoxHelper.ShowMessage(Resources2.StringTable.GetString(7592));
                    tbUserPass.Focus();
                    return; 
                }
                // This is an exact, case-sensitive comparison with no trimming.
                if (tbUserPass.Text != tbConfirmPass.Text)
                {
                    MessageDialogs.MessageBoxHelper.ShowMessage(Resources2.StringTable.GetString(7640));
                    tbConfirmPass.Focus();
                    return;
                }
                // Contact and company only need to be non-blank after trimming. The untrimmed text
                // is what gets sent.
                if (tbContact.Text.Trim() == "")
                {
                    MessageDialogs.MessageBoxHelper.ShowMessage(Resources2.StringTable.GetString(30988));
                    tbContact.Focus();
                    return;
                }

                if (!System.Text.RegularExpressions.Regex.IsMatch(tbTel.Text, Resources2.StringTable.GetString(31008)))
                {
                    MessageDialogs.MessageBoxHelper.ShowMessage(Resources2.StringTable.GetString(31030));
                    tbTel.Focus();
                    return;
                }
                if (!System.Text.RegularExpressions.Regex.IsMatch(tbQQ.Text, Resources2.StringTable.GetString(8054)))
                {
                    MessageDialogs.MessageBoxHelper.ShowMessage(Resources2.StringTable.GetString(31054));
                    tbQQ.Focus();
                    return;
                }
                if (!System.Text.RegularExpressions.Regex.IsMatch(tbWeChat.Text, Resources2.StringTable.GetString(31078)))
                {
                    MessageDialogs.MessageBoxHelper.ShowMessage(Resources2.StringTable.GetString(31108));
                    tbWeChat.Focus();
                    return;
                }
                if (tbCompany.Text.Trim() == "")
                {
                    MessageDialogs.MessageBoxHelper.ShowMessage(Resources2.StringTable.GetString(31158));
                    tbCompany.Focus();
                    return;
                }

                // The box's MaxLength of 4 limits what the user can type before this pattern is
                // applied.
                if (!System.Text.RegularExpressions.Regex.IsMatch(tbVerifyCode.Text, Resources2.StringTable.GetString(31180)))
                {
                    MessageDialogs.MessageBoxHelper.ShowMessage(Resources2.StringTable.GetString(31202));
                    tbVerifyCode.Focus();
                    return;
                }
                // SoftReg is used only to read the machine code that goes into the payload.
                synetec.Com.SoftReg SR = new synetec.Com.SoftReg();
                // Raw field text is sent as typed. Agent carries the account password held in
                // global state.
                User MyUser = new User() { UserName = tbUserName.Text, UserPass = tbUserPass.Text, Contact = tbContact.Text, Site = Resources2.StringTable.GetString(7666), QQ = tbQQ.Text, WeChat = tbWeChat.Text, Tel = tbTel.Text, Company = tbCompany.Text, VerifyCode = tbVerifyCode.Text, MachineCode = SR.GetMachineCode(), Agent = AppState.GlobalState.AccountPassword };
                // Newtonsoft writes the User properties as JSON, and this whole string is what
                // gets encrypted.
                string Json = JsonConvert.SerializeObject(MyUser);
                // The reply is passed through the matching HelperUtils.Decrypt, so request and
                // reply use the same scheme.
                string Enc = synetec.Com.HelperUtils.Encrypt(Json);
                HttpProc MyProc = new HttpProc();

                // The encrypted payload is appended to a fixed prefix as the second argument.
                // Passing cookieContainer sends whatever cookies the captcha fetch stored.
                string Res = MyProc.GetUrl(Resources2.StringTable.GetString(7680), Resources2.StringTable.GetString(7692) + Enc, AppState.GlobalState.DefaultText + Resources2.StringTable.GetString(31238), "", cookieContainer);
                // If the reply cannot be decrypted, the exception goes to the catch below and the
                // raw reply is never shown.
                Res = synetec.Com.HelperUtils.Decrypt(Res);
                // The decrypted reply is always shown to the user, on success and on failure.
                MessageDialogs.MessageBoxHelper.ShowMessage(Res);

                // Success is decided by a substring of the reply, not by a status code.
                if (!Res.Contains(Resources2.StringTable.GetString(7740)))
                {
                    // Every failed attempt loads a fresh captcha image, so the old code cannot be
                    // entered again.
                    GetVerifyCodeImage();

                    // When the reply contains this text, the captcha box is selected so the user
                    // can retype it at once.
                    if (Res.Contains(Resources2.StringTable.GetString(31270)))
                    {
                        tbVerifyCode.SelectAll();
                        tbVerifyCode.Focus();
                    }

                    // Returning without setting DialogResult keeps the modal dialog open for
                    // another attempt.
                    return;
                }
                else
                    DialogResult = System.Windows.Forms.DialogResult.OK;

            }
            catch
            {
                // This path does not fetch a new captcha, so after an exception the same image
                // stays on screen.
                MessageDialogs.MessageBoxHelper.ShowMessage(Resources2.StringTable.GetString(31280));
            }

        }
        /// <summary>
        /// Called from the Load handler, from the picture Click handler and after a failed
        /// registration. Only the call in the register handler is inside a try, so a failing
        /// download in the other two propagates to the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetVerifyCodeImage()
        {
            HttpProc Proc = new HttpProc();
            // The image request uses the same cookie container as the registration request.
            Image img = Proc.GetImage(Resources2.StringTable.GetString(14008), "", AppState.GlobalState.DefaultText + Resources2.StringTable.GetString(31302), "", cookieContainer);
            // The previous captcha is released once the new one is shown.
            Image old = picVerifyCode.Image;
            // The new image is assigned before the old one is disposed, so the PictureBox never
            // holds a disposed Image.
            picVerifyCode.Image = img;
            if (old != null) old.Dispose();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FormReg_Load(object sender, System.EventArgs e)
        {
            // Gives the user a captcha to read as soon as the dialog appears.
            GetVerifyCodeImage();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void picVerifyCode_Click(object sender, System.EventArgs e)
        {
            // Lets the user ask for a new image when the current one is hard to read.
            GetVerifyCodeImage();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Tab order runs from tbUserName (0) through tbVerifyCode (8) to Register (9) and Cancel
        /// (10), matching the order of the checks in the register handler. btnCancel carries
        /// DialogResult.Cancel and is the form's CancelButton, so Esc or a click closes the dialog
        /// without any request.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            lblUserName = new System.Windows.Forms.Label();
            lblUserPass = new System.Windows.Forms.Label();
            tbUserName = new System.Windows.Forms.TextBox();
            tbUserPass = new System.Windows.Forms.TextBox();
            lblConfirmPass = new System.Windows.Forms.Label();
            lblContact = new System.Windows.Forms.Label();
            lblTel = new System.Windows.Forms.Label();
            lblQQ = new System.Windows.Forms.Label();
            lblWeChat = new System.Windows.Forms.Label();
            tbConfirmPass = new System.Windows.Forms.TextBox();
            tbContact = new System.Windows.Forms.TextBox();
            tbTel = new System.Windows.Forms.TextBox();
            tbQQ = new System.Windows.Forms.TextBox();
            tbWeChat = new System.Windows.Forms.TextBox();
            btnCancel = new System.Windows.Forms.Button();
            btnRegister = new System.Windows.Forms.Button();
            lblSeparator = new System.Windows.Forms.Label();
            lblVerifyCode = new System.Windows.Forms.Label();
            picVerifyCode = new System.Windows.Forms.PictureBox();
            tbVerifyCode = new System.Windows.Forms.TextBox();
            lblCompany = new System.Windows.Forms.Label();
            tbCompany = new System.Windows.Forms.TextBox();
            lblUserNameHint = new System.Windows.Forms.Label();
            lblUserPassHint = new System.Windows.Forms.Label();
            lblContactHint = new System.Windows.Forms.Label();
            lblTelHint = new System.Windows.Forms.Label();
            lblQQHint = new System.Windows.Forms.Label();
            groupBox = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(picVerifyCode)).BeginInit();
            groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblUserName
            // 
            lblUserName.AutoSize = true;
            lblUserName.BackColor = System.Drawing.SystemColors.Control;
            lblUserName.ForeColor = System.Drawing.SystemColors.ControlText;
            lblUserName.Location = new System.Drawing.Point(30, 35);
            lblUserName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblUserName.Name = Resources2.StringTable.GetString(6202);
            lblUserName.Size = new System.Drawing.Size(71, 12);
            lblUserName.TabIndex = 0;
            lblUserName.Text = Resources2.StringTable.GetString(31336);
            // 
            // lblUserPass
            // 
            lblUserPass.AutoSize = true;
            lblUserPass.BackColor = System.Drawing.SystemColors.Control;
            lblUserPass.ForeColor = System.Drawing.SystemColors.ControlText;
            lblUserPass.Location = new System.Drawing.Point(18, 62);
            lblUserPass.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblUserPass.Name = Resources2.StringTable.GetString(28198);
            lblUserPass.Size = new System.Drawing.Size(83, 12);
            lblUserPass.TabIndex = 0;
            lblUserPass.Text = Resources2.StringTable.GetString(31354);
            // 
            // tbUserName
            // 
            tbUserName.ForeColor = System.Drawing.SystemColors.ControlText;
            tbUserName.Location = new System.Drawing.Point(104, 31);
            tbUserName.Margin = new System.Windows.Forms.Padding(2);
            tbUserName.Name = Resources2.StringTable.GetString(8216);
            tbUserName.Size = new System.Drawing.Size(156, 21);
            tbUserName.TabIndex = 0;
            // 
            // tbUserPass
            // 
            tbUserPass.ForeColor = System.Drawing.SystemColors.ControlText;
            tbUserPass.Location = new System.Drawing.Point(104, 58);
            tbUserPass.Margin = new System.Windows.Forms.Padding(2);
            tbUserPass.Name = Resources2.StringTable.GetString(7906);
            tbUserPass.PasswordChar = '*';
            tbUserPass.Size = new System.Drawing.Size(156, 21);
            tbUserPass.TabIndex = 1;
            // 
            // lblConfirmPass
            // 
            lblConfirmPass.AutoSize = true;
            lblConfirmPass.BackColor = System.Drawing.SystemColors.Control;
            lblConfirmPass.ForeColor = System.Drawing.SystemColors.ControlText;
            lblConfirmPass.Location = new System.Drawing.Point(18, 89);
            lblConfirmPass.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblConfirmPass.Name = Resources2.StringTable.GetString(7874);
            lblConfirmPass.Size = new System.Drawing.Size(83, 12);
            lblConfirmPass.TabIndex = 0;
            lblConfirmPass.Text = Resources2.StringTable.GetString(31374);
            // 
            // lblContact
            // 
            lblContact.AutoSize = true;
            lblContact.BackColor = System.Drawing.SystemColors.Control;
            lblContact.ForeColor = System.Drawing.SystemColors.ControlText;
            lblContact.Location = new System.Drawing.Point(30, 116);
            lblContact.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblContact.Name = Resources2.StringTable.GetString(7842);
            lblContact.Size = new System.Drawing.Size(71, 12);
            lblContact.TabIndex = 0;
            lblContact.Text = Resources2.StringTable.GetString(31394);
            // 
            // lblTel
            // 
            lblTel.AutoSize = true;
            lblTel.BackColor = System.Drawing.SystemColors.Control;
            lblTel.ForeColor = System.Drawing.SystemColors.ControlText;
            lblTel.Location = new System.Drawing.Point(18, 143);
            lblTel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblTel.Name = Resources2.StringTable.GetString(7826);
            lblTel.Size = new System.Drawing.Size(83, 12);
            lblTel.TabIndex = 0;
            lblTel.Text = Resources2.StringTable.GetString(31412);
            // 
            // lblQQ
            // 
            lblQQ.AutoSize = true;
            lblQQ.BackColor = System.Drawing.SystemColors.Control;
            lblQQ.ForeColor = System.Drawing.SystemColors.ControlText;
            lblQQ.Location = new System.Drawing.Point(18, 170);
            lblQQ.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblQQ.Name = Resources2.StringTable.GetString(8418);
            lblQQ.Size = new System.Drawing.Size(83, 12);
            lblQQ.TabIndex = 0;
            lblQQ.Text = Resources2.StringTable.GetString(31432);
            // 
            // lblWeChat
            // 
            lblWeChat.AutoSize = true;
            lblWeChat.BackColor = System.Drawing.SystemColors.Control;
            lblWeChat.ForeColor = System.Drawing.SystemColors.ControlText;
            lblWeChat.Location = new System.Drawing.Point(30, 197);
            lblWeChat.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblWeChat.Name = Resources2.StringTable.GetString(28270);
            lblWeChat.Size = new System.Drawing.Size(71, 12);
            lblWeChat.TabIndex = 2;
            lblWeChat.Text = Resources2.StringTable.GetString(31452);
            // 
            // tbConfirmPass
            // 
            tbConfirmPass.ForeColor = System.Drawing.SystemColors.ControlText;
            tbConfirmPass.Location = new System.Drawing.Point(104, 85);
            tbConfirmPass.Margin = new System.Windows.Forms.Padding(2);
            tbConfirmPass.Name = Resources2.StringTable.GetString(7806);
            tbConfirmPass.PasswordChar = '*';
            tbConfirmPass.Size = new System.Drawing.Size(156, 21);
            tbConfirmPass.TabIndex = 2;
            // 
            // tbContact
            // 
            tbContact.ForeColor = System.Drawing.SystemColors.ControlText;
            tbContact.Location = new System.Drawing.Point(104, 112);
            tbContact.Margin = new System.Windows.Forms.Padding(2);
            tbContact.Name = Resources2.StringTable.GetString(31470);
            tbContact.Size = new System.Drawing.Size(156, 21);
            tbContact.TabIndex = 3;
            // 
            // tbTel
            // 
            tbTel.ForeColor = System.Drawing.SystemColors.ControlText;
            tbTel.Location = new System.Drawing.Point(104, 139);
            tbTel.Margin = new System.Windows.Forms.Padding(2);
            tbTel.Name = Resources2.StringTable.GetString(31492);
            tbTel.Size = new System.Drawing.Size(156, 21);
            tbTel.TabIndex = 4;
            // 
            // tbQQ
            // 
            tbQQ.ForeColor = System.Drawing.SystemColors.ControlText;
            tbQQ.Location = new System.Drawing.Point(104, 166);
            tbQQ.Margin = new System.Windows.Forms.Padding(2);
            tbQQ.Name = Resources2.StringTable.GetString(8240);
            tbQQ.Size = new System.Drawing.Size(156, 21);
            tbQQ.TabIndex = 5;
            // 
            // tbWeChat
            // 
            tbWeChat.ForeColor = System.Drawing.SystemColors.ControlText;
            tbWeChat.Location = new System.Drawing.Point(104, 193);
            tbWeChat.Margin = new System.Windows.Forms.Padding(2);
            tbWeChat.Name = Resources2.StringTable.GetString(31506);
            tbWeChat.Size = new System.Drawing.Size(156, 21);
            tbWeChat.TabIndex = 6;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            btnCancel.Location = new System.Drawing.Point(211, 321);
            btnCancel.Name = Resources2.StringTable.GetString(7748);
            btnCancel.Size = new System.Drawing.Size(87, 23);
            btnCancel.TabIndex = 10;
            btnCancel.Text = Resources2.StringTable.GetString(6140);
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnRegister
            // 
            btnRegister.ForeColor = System.Drawing.SystemColors.ControlText;
            btnRegister.Location = new System.Drawing.Point(97, 321);
            btnRegister.Name = Resources2.StringTable.GetString(7770);
            btnRegister.Size = new System.Drawing.Size(87, 23);
            btnRegister.TabIndex = 9;
            btnRegister.Text = Resources2.StringTable.GetString(31526);
            btnRegister.UseVisualStyleBackColor = true;
            btnRegister.Click += new System.EventHandler(btnRegister_Click);
            // 
            // lblSeparator
            // 
            lblSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblSeparator.Location = new System.Drawing.Point(7, 307);
            lblSeparator.Name = Resources2.StringTable.GetString(8532);
            lblSeparator.Size = new System.Drawing.Size(380, 2);
            lblSeparator.TabIndex = 29;
            // 
            // lblVerifyCode
            // 
            lblVerifyCode.AutoSize = true;
            lblVerifyCode.BackColor = System.Drawing.SystemColors.Control;
            lblVerifyCode.ForeColor = System.Drawing.SystemColors.ControlText;
            lblVerifyCode.Location = new System.Drawing.Point(30, 251);
            lblVerifyCode.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblVerifyCode.Name = Resources2.StringTable.GetString(28234);
            lblVerifyCode.Size = new System.Drawing.Size(71, 12);
            lblVerifyCode.TabIndex = 2;
            lblVerifyCode.Text = Resources2.StringTable.GetString(31544);
            // 
            // picVerifyCode
            // 
            picVerifyCode.Location = new System.Drawing.Point(194, 247);
            picVerifyCode.Margin = new System.Windows.Forms.Padding(2);
            picVerifyCode.Name = Resources2.StringTable.GetString(31562);
            picVerifyCode.Size = new System.Drawing.Size(156, 45);
            picVerifyCode.TabIndex = 32;
            picVerifyCode.TabStop = false;
            picVerifyCode.Click += new System.EventHandler(picVerifyCode_Click);
            // 
            // tbVerifyCode
            // 
            tbVerifyCode.ForeColor = System.Drawing.SystemColors.ControlText;
            tbVerifyCode.Location = new System.Drawing.Point(104, 247);
            tbVerifyCode.Margin = new System.Windows.Forms.Padding(2);
            tbVerifyCode.MaxLength = 4;
            tbVerifyCode.Name = Resources2.StringTable.GetString(31578);
            tbVerifyCode.Size = new System.Drawing.Size(87, 21);
            tbVerifyCode.TabIndex = 8;
            // 
            // lblCompany
            // 
            lblCompany.AutoSize = true;
            lblCompany.BackColor = System.Drawing.SystemColors.Control;
            lblCompany.ForeColor = System.Drawing.SystemColors.ControlText;
            lblCompany.Location = new System.Drawing.Point(18, 224);
            lblCompany.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblCompany.Name = Resources2.StringTable.GetString(28154);
            lblCompany.Size = new System.Drawing.Size(83, 12);
            lblCompany.TabIndex = 2;
            lblCompany.Text = Resources2.StringTable.GetString(31594);
            // 
            // tbCompany
            // 
            tbCompany.ForeColor = System.Drawing.SystemColors.ControlText;
            tbCompany.Location = new System.Drawing.Point(104, 220);
            tbCompany.Margin = new System.Windows.Forms.Padding(2);
            tbCompany.MaxLength = 30;
            tbCompany.Name = Resources2.StringTable.GetString(31614);
            tbCompany.Size = new System.Drawing.Size(246, 21);
            tbCompany.TabIndex = 7;
            // 
            // lblUserNameHint
            // 
            lblUserNameHint.AutoSize = true;
            lblUserNameHint.ForeColor = System.Drawing.SystemColors.ControlText;
            lblUserNameHint.Location = new System.Drawing.Point(269, 35);
            lblUserNameHint.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblUserNameHint.Name = Resources2.StringTable.GetString(28124);
            lblUserNameHint.Size = new System.Drawing.Size(89, 12);
            lblUserNameHint.TabIndex = 33;
            lblUserNameHint.Text = Resources2.StringTable.GetString(31636);
            // 
            // lblUserPassHint
            // 
            lblUserPassHint.AutoSize = true;
            lblUserPassHint.ForeColor = System.Drawing.SystemColors.ControlText;
            lblUserPassHint.Location = new System.Drawing.Point(269, 62);
            lblUserPassHint.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblUserPassHint.Name = Resources2.StringTable.GetString(31658);
            lblUserPassHint.Size = new System.Drawing.Size(89, 12);
            lblUserPassHint.TabIndex = 33;
            lblUserPassHint.Text = Resources2.StringTable.GetString(31676);
            // 
            // lblContactHint
            // 
            lblContactHint.AutoSize = true;
            lblContactHint.ForeColor = System.Drawing.SystemColors.ControlText;
            lblContactHint.Location = new System.Drawing.Point(269, 117);
            lblContactHint.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblContactHint.Name = Resources2.StringTable.GetString(31698);
            lblContactHint.Size = new System.Drawing.Size(107, 12);
            lblContactHint.TabIndex = 33;
            lblContactHint.Text = Resources2.StringTable.GetString(31716);
            // 
            // lblTelHint
            // 
            lblTelHint.AutoSize = true;
            lblTelHint.ForeColor = System.Drawing.SystemColors.ControlText;
            lblTelHint.Location = new System.Drawing.Point(269, 143);
            lblTelHint.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblTelHint.Name = Resources2.StringTable.GetString(31740);
            lblTelHint.Size = new System.Drawing.Size(95, 12);
            lblTelHint.TabIndex = 33;
            lblTelHint.Text = Resources2.StringTable.GetString(31758);
            // 
            // lblQQHint
            // 
            lblQQHint.AutoSize = true;
            lblQQHint.ForeColor = System.Drawing.SystemColors.ControlText;
            lblQQHint.Location = new System.Drawing.Point(269, 170);
            lblQQHint.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblQQHint.Name = Resources2.StringTable.GetString(31778);
            lblQQHint.Size = new System.Drawing.Size(113, 12);
            lblQQHint.TabIndex = 33;
            lblQQHint.Text = Resources2.StringTable.GetString(31796);
            // 
            // groupBox
            // 
            groupBox.Controls.Add(lblQQHint);
            groupBox.Controls.Add(lblTelHint);
            groupBox.Controls.Add(lblContactHint);
            groupBox.Controls.Add(lblUserPassHint);
            groupBox.Controls.Add(lblUserNameHint);
            groupBox.Controls.Add(picVerifyCode);
            groupBox.Controls.Add(tbUserName);
            groupBox.Controls.Add(btnCancel);
            groupBox.Controls.Add(tbUserPass);
            groupBox.Controls.Add(btnRegister);
            groupBox.Controls.Add(tbConfirmPass);
            groupBox.Controls.Add(lblSeparator);
            groupBox.Controls.Add(tbContact);
            groupBox.Controls.Add(tbTel);
            groupBox.Controls.Add(tbQQ);
            groupBox.Controls.Add(tbWeChat);
            groupBox.Controls.Add(tbVerifyCode);
            groupBox.Controls.Add(tbCompany);
            groupBox.Controls.Add(lblUserName);
            groupBox.Controls.Add(lblUserPass);
            groupBox.Controls.Add(lblConfirmPass);
            groupBox.Controls.Add(lblContact);
            groupBox.Controls.Add(lblTel);
            groupBox.Controls.Add(lblQQ);
            groupBox.Controls.Add(lblVerifyCode);
            groupBox.Controls.Add(lblCompany);
            groupBox.Controls.Add(lblWeChat);
            groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox.ForeColor = System.Drawing.Color.Brown;
            groupBox.Location = new System.Drawing.Point(10, 10);
            groupBox.Margin = new System.Windows.Forms.Padding(2);
            groupBox.Name = Resources2.StringTable.GetString(6554);
            groupBox.Padding = new System.Windows.Forms.Padding(2);
            groupBox.Size = new System.Drawing.Size(394, 352);
            groupBox.TabIndex = 0;
            groupBox.TabStop = false;
            groupBox.Text = Resources2.StringTable.GetString(31822);
            // 
            // FormReg
            // 
            AcceptButton = btnRegister;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(414, 372);
            Controls.Add(groupBox);
            Font = new System.Drawing.Font(Resources2.StringTable.GetString(4914), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Margin = new System.Windows.Forms.Padding(2);
            Name = Resources2.StringTable.GetString(31862);
            Padding = new System.Windows.Forms.Padding(10, 10, 10, 10);
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = Resources2.StringTable.GetString(31880);
            Load += new System.EventHandler(FormReg_Load);
            ((System.ComponentModel.ISupportInitialize)(picVerifyCode)).EndInit();
            groupBox.ResumeLayout(false);
            groupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblUserPass;
        private System.Windows.Forms.Label lblConfirmPass;
        private System.Windows.Forms.Label lblContact;
        private System.Windows.Forms.Label lblTel;
        private System.Windows.Forms.Label lblQQ;
        private System.Windows.Forms.Label lblWeChat;
        private System.Windows.Forms.TextBox tbConfirmPass;
        private System.Windows.Forms.TextBox tbContact;
        private System.Windows.Forms.TextBox tbTel;
        private System.Windows.Forms.TextBox tbQQ;
        private System.Windows.Forms.TextBox tbWeChat;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnRegister;
        private System.Windows.Forms.Label lblSeparator;
        private System.Windows.Forms.Label lblVerifyCode;
        /// <summary>
        /// Holds the current captcha Image, which GetVerifyCodeImage disposes when it swaps in a
        /// new one.
        /// </summary>
        private System.Windows.Forms.PictureBox picVerifyCode;
        private System.Windows.Forms.TextBox tbVerifyCode;
        /// <summary>
        /// Public, unlike the other inputs, so code holding the form can read or set the user name.
        /// </summary>
        public System.Windows.Forms.TextBox tbUserName;
        /// <summary>
        /// Public as well. It is masked with '*' and must equal tbConfirmPass exactly before
        /// anything is sent.
        /// </summary>
        public System.Windows.Forms.TextBox tbUserPass;
        private System.Windows.Forms.Label lblCompany;
        /// <summary>
        /// MaxLength is 30 here, and the only check in the register handler is that the trimmed
        /// text is not empty.
        /// </summary>
        private System.Windows.Forms.TextBox tbCompany;
        private System.Windows.Forms.Label lblUserNameHint;
        private System.Windows.Forms.Label lblUserPassHint;
        private System.Windows.Forms.Label lblContactHint;
        private System.Windows.Forms.Label lblTelHint;
        private System.Windows.Forms.Label lblQQHint;
        private System.Windows.Forms.GroupBox groupBox;
    }
}
