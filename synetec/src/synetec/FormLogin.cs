/*
 * Shows a login dialog that remembers past accounts in user.xml beside the executable. On load it
 * fills the user-name combo box and the password box from that file. On login it posts the typed
 * credentials to a remote helper endpoint; a success reply is copied into GlobalState, the
 * remembered list is updated and saved, and a per-user folder holding a copy of plugin.db is
 * prepared before the form closes with OK. FormLogin_Load fills userlist, which every other
 * handler that walks the list relies on.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using System.IO;
using synetec.Com;
using Newtonsoft.Json;
using System.Diagnostics;
using System.Collections.Generic;
using AppState;
using MessageDialogs;

namespace synetec
{
    public class FormLogin :  ImeForm
    {
        #region //Windows
        private System.ComponentModel.IContainer components;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FormLogin()
        {
            #region //InitializeComponent
            components = null;
            InitializeComponent();
            #endregion

        }
        // 清理所有正在使用的资源。
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLogin));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnReg = new System.Windows.Forms.Button();
            this.tbUserPass = new System.Windows.Forms.TextBox();
            this.lineTop = new System.Windows.Forms.Label();
            this.lblUserPass = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.linkRegUser = new System.Windows.Forms.LinkLabel();
            this.cmbUserName = new System.Windows.Forms.ComboBox();
            this.linkFindPass = new System.Windows.Forms.LinkLabel();
            this.cbRememberPass = new System.Windows.Forms.CheckBox();
            this.pbEyeball = new System.Windows.Forms.PictureBox();
            this.pbTop = new System.Windows.Forms.PictureBox();
            this.linkVerifyLogin = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pbEyeball)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTop)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(236, 246);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(103, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnReg
            // 
            this.btnReg.Location = new System.Drawing.Point(117, 246);
            this.btnReg.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnReg.Name = "btnReg";
            this.btnReg.Size = new System.Drawing.Size(103, 23);
            this.btnReg.TabIndex = 3;
            this.btnReg.Text = "登陆";
            this.btnReg.UseVisualStyleBackColor = true;
            this.btnReg.Click += new System.EventHandler(this.btnReg_Click);
            // 
            // tbUserPass
            // 
            this.tbUserPass.Location = new System.Drawing.Point(117, 150);
            this.tbUserPass.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tbUserPass.Name = "tbUserPass";
            this.tbUserPass.PasswordChar = '*';
            this.tbUserPass.Size = new System.Drawing.Size(228, 21);
            this.tbUserPass.TabIndex = 1;
            // 
            // lineTop
            // 
            this.lineTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lineTop.Location = new System.Drawing.Point(18, 235);
            this.lineTop.Name = "lineTop";
            this.lineTop.Size = new System.Drawing.Size(420, 1);
            this.lineTop.TabIndex = 23;
            // 
            // lblUserPass
            // 
            this.lblUserPass.AutoSize = true;
            this.lblUserPass.Location = new System.Drawing.Point(50, 154);
            this.lblUserPass.Name = "lblUserPass";
            this.lblUserPass.Size = new System.Drawing.Size(65, 12);
            this.lblUserPass.TabIndex = 19;
            this.lblUserPass.Text = "密码：";
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(50, 126);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(65, 12);
            this.lblUserName.TabIndex = 22;
            this.lblUserName.Text = "用户名：";
            // 
            // linkRegUser
            // 
            this.linkRegUser.AutoSize = true;
            this.linkRegUser.LinkColor = System.Drawing.Color.Brown;
            this.linkRegUser.Location = new System.Drawing.Point(202, 199);
            this.linkRegUser.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkRegUser.Name = "linkRegUser";
            this.linkRegUser.Size = new System.Drawing.Size(53, 12);
            this.linkRegUser.TabIndex = 5;
            this.linkRegUser.TabStop = true;
            this.linkRegUser.Text = "新用户？";
            this.linkRegUser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkRegUser_LinkClicked);
            // 
            // cmbUserName
            // 
            this.cmbUserName.FormattingEnabled = true;
            this.cmbUserName.Location = new System.Drawing.Point(117, 122);
            this.cmbUserName.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.cmbUserName.Name = "cmbUserName";
            this.cmbUserName.Size = new System.Drawing.Size(228, 20);
            this.cmbUserName.TabIndex = 0;
            this.cmbUserName.SelectionChangeCommitted += new System.EventHandler(this.cmbUserName_SelectionChangeCommitted);
            // 
            // linkFindPass
            // 
            this.linkFindPass.AutoSize = true;
            this.linkFindPass.Location = new System.Drawing.Point(280, 199);
            this.linkFindPass.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkFindPass.Name = "linkFindPass";
            this.linkFindPass.Size = new System.Drawing.Size(65, 12);
            this.linkFindPass.TabIndex = 6;
            this.linkFindPass.TabStop = true;
            this.linkFindPass.Text = "找回密码？";
            this.linkFindPass.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFindPass_LinkClicked);
            // 
            // cbRememberPass
            // 
            this.cbRememberPass.AutoSize = true;
            this.cbRememberPass.Checked = true;
            this.cbRememberPass.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRememberPass.Location = new System.Drawing.Point(117, 197);
            this.cbRememberPass.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.cbRememberPass.Name = "cbRememberPass";
            this.cbRememberPass.Size = new System.Drawing.Size(72, 16);
            this.cbRememberPass.TabIndex = 2;
            this.cbRememberPass.Text = "记住密码";
            this.cbRememberPass.UseVisualStyleBackColor = true;
            // 
            // pbEyeball
            // 
            this.pbEyeball.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbEyeball.Image = global::synetec.Properties.Resources.GetEyeClosedImage();
            this.pbEyeball.Location = new System.Drawing.Point(348, 154);
            this.pbEyeball.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.pbEyeball.Name = "pbEyeball";
            this.pbEyeball.Size = new System.Drawing.Size(15, 13);
            this.pbEyeball.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbEyeball.TabIndex = 35;
            this.pbEyeball.TabStop = false;
            this.pbEyeball.Click += new System.EventHandler(this.pbEyeball_Click);
            // 
            // pbTop
            // 
            this.pbTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbTop.Image = ((System.Drawing.Image)(resources.GetObject("pbTop.Image")));
            this.pbTop.Location = new System.Drawing.Point(0, 0);
            this.pbTop.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.pbTop.Name = "pbTop";
            this.pbTop.Size = new System.Drawing.Size(456, 94);
            this.pbTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbTop.TabIndex = 34;
            this.pbTop.TabStop = false;
            // 
            // linkVerifyLogin
            // 
            this.linkVerifyLogin.AutoSize = true;
            this.linkVerifyLogin.LinkColor = System.Drawing.Color.Red;
            this.linkVerifyLogin.Location = new System.Drawing.Point(349, 126);
            this.linkVerifyLogin.Name = "linkVerifyLogin";
            this.linkVerifyLogin.Size = new System.Drawing.Size(53, 12);
            this.linkVerifyLogin.TabIndex = 36;
            this.linkVerifyLogin.TabStop = true;
            this.linkVerifyLogin.Text = "验证登陆";
            this.linkVerifyLogin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkVerifyLogin_LinkClicked);
            // 
            // FormLogin
            // 
            this.AcceptButton = this.btnReg;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(456, 285);
            this.Controls.Add(this.linkVerifyLogin);
            this.Controls.Add(this.pbEyeball);
            this.Controls.Add(this.pbTop);
            this.Controls.Add(this.cbRememberPass);
            this.Controls.Add(this.linkFindPass);
            this.Controls.Add(this.cmbUserName);
            this.Controls.Add(this.linkRegUser);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnReg);
            this.Controls.Add(this.tbUserPass);
            this.Controls.Add(this.lineTop);
            this.Controls.Add(this.lblUserPass);
            this.Controls.Add(this.lblUserName);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "FormLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登陆";
            this.Load += new System.EventHandler(this.FormLogin_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormLogin_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pbEyeball)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTop)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region //变量
        /// <summary>
        /// Remembered accounts read from user.xml by GetUserData. The Selected flag marks the entry
        /// to pre-fill on the next load, and btnReg_Click edits and saves this list.
        /// </summary>
        List<User> userlist;
        Button btnCancel;
        Button btnReg;
        public TextBox tbUserPass;
        Label lineTop;
        Label lblUserPass;
        Label lblUserName;
        LinkLabel linkRegUser;
        ComboBox cmbUserName;
        LinkLabel linkFindPass;
        CheckBox cbRememberPass;
        PictureBox pbTop;
        private LinkLabel linkVerifyLogin;
        PictureBox pbEyeball;
        #endregion

        #region //生成文件夹
        /// <summary>
        /// Creates each missing directory along path, one segment at a time, and treats the last
        /// segment as a file name. For example, "C:\a\b\c.txt" checks "C:\", "C:\a\" and "C:\a\b\".
        /// Nothing happens when a file already exists at path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void NewDirectory(string path)
        {
            if (!File.Exists(path))
            {
                string[] s = path.Split('\\');
                string newPath = String.Empty;

                for (int i = 0; i < s.Length - 1; i++)
                {
                    newPath += s[i].Trim() + "\\";
                    if (!Directory.Exists(newPath))
                    {
                        Directory.CreateDirectory(newPath);
                    }
                }
            }
        }
        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CreateDb()
        {
            // The per-user folder is named by ProfileKey, which btnReg_Click sets to the filtered
            // user name just before calling this method.
            string pathSystem = Application.StartupPath + "\\system\\" + GlobalState.ProfileKey;
            if (!Directory.Exists(Application.StartupPath + "\\system\\")) Directory.CreateDirectory(Application.StartupPath + "\\system\\");
            if (!Directory.Exists(pathSystem)) Directory.CreateDirectory(pathSystem);
            // The template plugin.db is copied only once, so an existing per-user copy is kept as
            // it is.
            if (!File.Exists(pathSystem + "\\plugin.db"))
            {
                File.Copy(Application.StartupPath + "\\plugin.db", pathSystem + "\\plugin.db");
            }
        }

        #region //测试登录
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void btnReg_Click(object sender, EventArgs e)
        {
            // Both fields are checked after trimming, so whitespace-only input counts as empty and
            // stops before any network call.
            if (cmbUserName.Text.Trim() == "")
            {
                MessageBoxHelper.ShowMessage("用户名不能为空");
                return;
            }
            if (tbUserPass.Text.Trim() == "")
            {
                MessageBoxHelper.ShowMessage("密码不能空");
                return;
            }

            // The filtered user name serves as the login name, the profile key and the lookup key
            // into userlist.
            string UserName = HelperUtils.ToBanJiao(HelperUtils.FilterContent(cmbUserName.Text.Trim()));// 过滤用户名
            string UserPass = HelperUtils.FilterContent(tbUserPass.Text.Trim());//密码
            User user = new User();
            user.UserName = UserName;
            user.UserPass = UserPass;
            user.Site = "http://app.example";
            // The User object is serialized to JSON, then encrypted by HelperUtils.Encrypt and
            // sent as the Params form field.
            string JsonString = JsonConvert.SerializeObject(user);

            HttpProc http = new HttpProc();
            string strReceive = http.GetUrlLoop("POST", "ActName=Account&ActType=LogIn&Params=" + HelperUtils.Encrypt(JsonString), GlobalState.DefaultText + "public/helper.php", "", null);
            // An empty reply is treated as a connection failure. Any other reply is decrypted
            // before it is inspected.
            if (strReceive == "")
            {
                MessageBoxHelper.ShowMessage("连接登陆服务器失败,请重试");
                return;
            }
            strReceive = HelperUtils.Decrypt(strReceive);

            // A reply containing "success" is split on '|' and fields 1 to 6 are read. For
            // example, "success|p|true|addr|name|638000000000000000|True" sets IsEnabled to true,
            // builds LastCheckTime from those ticks and sets IsInitialized to true. A reply with
            // fewer than seven fields throws while indexing.
            if (strReceive.Contains("success"))
            {
                string[] msg = strReceive.Split('|');
                GlobalState.AccountPassword = msg[1];
                GlobalState.IsEnabled = msg[2] == "true";
                GlobalState.ServerAddress = msg[3];
                GlobalState.ProfileName = msg[4];
                GlobalState.ProfileKey = UserName;
                GlobalState.LastError = UserPass;
                GlobalState.LastCheckTime = new DateTime(Convert.ToInt64(msg[5]));
                GlobalState.IsInitialized = Convert.ToBoolean(msg[6]);

                bool FindUser = false;
                // When the remember box is unchecked, an empty password is stored. FormLogin_Load
                // later reads that empty password as "remember off".
                if (!cbRememberPass.Checked)
                {
                    UserPass = "";
                }
                // Each entry with a matching name gets the new password and is marked Selected,
                // and every other entry is cleared, so the next load pre-fills this account.
                foreach (User u in userlist)
                {
                    if (u.UserName == UserName)// 原来这个文件包含这个用户信息
                    {
                        u.UserPass = UserPass;// 更新密码
                        u.Selected = true;
                        FindUser = true;
                    }
                    else
                    {
                        u.Selected = false;
                    }
                }
                // A new user is added both to the saved list and to the combo box, so the list and
                // the box stay in step.
                if (!FindUser)// 原来这个文件不包含这个用户信息
                {
                    userlist.Add(new User() { UserName = UserName, UserPass = UserPass, Selected = true, Site = "http://app.example" });
                    cmbUserName.Items.Add(UserName);
                }
                // The list is saved and the database prepared before DialogResult is set, because
                // setting DialogResult closes the modal form.
                SaveUserData();
                CreateDb();
                DialogResult = DialogResult.OK;
            }
            else//出错
            {
                // Any reply without "success" is shown to the user unchanged as the error text.
                MessageBoxHelper.ShowMessage(strReceive);
            }

        }
        #endregion

        #region //读取用户数据
        /// <summary>
        /// 读取用户数据
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetUserData()
        {
            userlist = new List<User>();
            
                // OpenOrCreate creates an empty user.xml on first run. An empty file leaves
                // userlist as a new empty list instead of being deserialized.
                using (FileStream fileStream = new FileStream(Application.StartupPath + "\\user.xml", FileMode.OpenOrCreate))
                {
                    if (fileStream.Length > 0)
                    {
                        XmlSerializer xmlFormat = new XmlSerializer(typeof(List<User>));
                        userlist = xmlFormat.Deserialize(fileStream) as List<User>;
                        fileStream.Close();
                    }
                }
            
        }
        #endregion

        #region //保存数据
        /// <summary>
        /// 保存数据
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SaveUserData()
        {
            // FileMode.Create truncates the file, so the whole list is rewritten on each save.
            using (FileStream fileStream = new FileStream(Application.StartupPath + "\\user.xml", FileMode.Create))
            {
                XmlSerializer xmlFormat = new XmlSerializer(typeof(List<User>));
                xmlFormat.Serialize(fileStream, userlist);
                fileStream.Close();
            }
        }
        #endregion

        #region //载入窗口
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void FormLogin_Load(object sender, EventArgs e)
        {
            this.GetUserData();
            // The index stays at -1 when no entry is Selected, which leaves the combo box with no
            // selection. If several entries are Selected, the last one decides the selection, the
            // password and the remember box.
            int selectedIndex = -1;
            foreach (User u in userlist)
            {
                int index = cmbUserName.Items.Add(u.UserName);
                if (u.Selected)
                {
                    selectedIndex = index;
                    tbUserPass.Text = u.UserPass;
                    cbRememberPass.Checked = u.UserPass == string.Empty ? false : true;
                }
            }
            cmbUserName.SelectedIndex = selectedIndex;
        }
        #endregion

        #region //密码可见
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FormLogin_KeyDown(object sender, KeyEventArgs e)
        {
            // Shift+F12 unmasks the password but leaves the eye icon unchanged. Only
            // pbEyeball_Click masks the password again.
            if (e.KeyData == (Keys.F12 | Keys.Shift))
            {
                tbUserPass.PasswordChar = '\0';
            }
        }
        #endregion
        //选中
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cmbUserName_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (cmbUserName.SelectedItem != null)
            {
                string cmbText = cmbUserName.SelectedItem.ToString();

                // Finds the first remembered entry with the chosen name and copies its stored
                // password. An empty stored password unchecks the remember box.
                foreach (User u in userlist)
                {
                    if (u.UserName == cmbText)
                    {
                        tbUserPass.Text = u.UserPass;
                        cbRememberPass.Checked = tbUserPass.Text == string.Empty ? false : true;
                        break;
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void linkRegUser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // After a successful registration, the new credentials are copied into the form but
            // not submitted. The user still has to press the login button.
            using (FormReg reg = new FormReg())
            {
                if (reg.ShowDialog() == DialogResult.OK)
                {
                    cmbUserName.Text = reg.tbUserName.Text.Trim();
                    tbUserPass.Text = reg.tbUserPass.Text.Trim();
                    cbRememberPass.Checked = true;
                }
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void linkFindPass_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (FormFindPass findPass = new FormFindPass())
            {
                findPass.ShowDialog();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void pbEyeball_Click(object sender, EventArgs e)
        {
            // Toggles between masked and plain text and swaps the icon to match. Any character
            // other than '*' counts as unmasked.
            if (tbUserPass.PasswordChar == '*')
            {
                tbUserPass.PasswordChar = '\0';
                pbEyeball.Image = global::synetec.Properties.Resources.GetEyeOpenImage();
            }
            else
            {
                tbUserPass.PasswordChar = '*';
                pbEyeball.Image = global::synetec.Properties.Resources.GetEyeClosedImage();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void linkVerifyLogin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the account login page under the base address in GlobalState.DefaultText,
            // using the system's default handler.
            Process.Start(GlobalState.DefaultText + "account/login.html");
        }
    }

}
