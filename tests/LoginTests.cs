/*
 * Tests the login form: remembered users loaded from user.xml, checks on empty fields, password
 * masks in the registration dialog, and the encrypted login post together with how the server's
 * reply is shown. Each test runs with the working directory set to a new temp folder. Dispose
 * restores the directory, deletes that folder and removes user.xml.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using AppState;
using synetec;
using synetec.Com;
using Xunit;

namespace Tests
{
    public class LoginTests : IDisposable
    {
        private readonly string startFolder = Environment.CurrentDirectory;
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own unique folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// user.xml sits beside the executable, not in the temp folder, so Dispose has to delete it
        /// separately.
        /// </summary>
        private readonly string userFile = Path.Combine(Application.StartupPath, "user.xml");

        public LoginTests()
        {
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = startFolder;
            Directory.Delete(folder, true);
            File.Delete(userFile);
        }

        [Fact]
        public void LoginShowsRememberedUsersRefusesEmptyFieldsAndFailsWithoutServer()
        {
            List<User> users = new List<User>
            {
                new User { UserName = "alice", UserPass = "", Selected = false },
                new User { UserName = "bob", UserPass = "secret", Selected = true }
            };
            // Written before the form is made, so the form finds both users, with bob marked as
            // selected.
            using (FileStream stream = File.Create(userFile))
            {
                new XmlSerializer(typeof(List<User>)).Serialize(stream, users);
            }

            using (FormLogin form = new FormLogin())
            {
                form.Show();
                ComboBox userName = form.Controls.OfType<ComboBox>().Single();
                Assert.Equal(new[] { "alice", "bob" }, userName.Items.Cast<string>());
                Assert.Equal("bob", userName.Text);
                // The selected user's saved password is filled in.
                Assert.Equal("secret", form.tbUserPass.Text);
                form.SaveUserData();
                // After saving, the password must not appear as plain text in the file.
                Assert.DoesNotContain("secret", File.ReadAllText(userFile));
                Assert.NotNull(form.Icon);
                Assert.NotNull(form.Controls.OfType<PictureBox>().Single(p => p.Dock == DockStyle.Top).Image);
                Assert.Equal("密码：", Ui.Field<Label>(form, "lblUserPass").Text);
                Button login = (Button)form.AcceptButton;

                userName.Text = " ";
                Assert.Equal(new[] { "用户名不能为空" }, Ui.Answering(login.PerformClick));
                userName.Text = "bob";
                form.tbUserPass.Text = "";
                // Each check is tested with the other field filled, so exactly one message box
                // appears.
                Assert.Equal(new[] { "密码不能空" }, Ui.Answering(login.PerformClick));
                form.tbUserPass.Text = "secret";
                // Both fields now pass the checks, so the click reaches the network step, and the
                // test expects the connection-failure message.
                Assert.Equal(new[] { "连接登陆服务器失败,请重试" }, Ui.Answering(login.PerformClick));
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
            }
        }

        [Fact]
        public void RegistrationMasksBothPasswordFields()
        {
            using (FormLogin form = new FormLogin())
            {
                form.Show();
                char[] masks = null;
                // The link handler is called through reflection with null arguments. The
                // registration dialog that opens is read and then answered with Cancel.
                Ui.Answering(() => Ui.Call(form, "linkRegUser_LinkClicked", null, null), f =>
                {
                    masks = new[] { ((FormReg)f).tbUserPass.PasswordChar, Ui.Field<TextBox>(f, "tbConfirmPass").PasswordChar };
                    return DialogResult.Cancel;
                });
                Assert.Equal(new[] { '*', '*' }, masks);
            }
        }

        [Fact]
        public async Task LoginPostsItsEncryptedParametersAndShowsTheServersRefusal()
        {
            // DefaultText is static and serves as the server address, so it is saved here and put
            // back in the finally block even if the click fails.
            string address = GlobalState.DefaultText;
            using (HttpListener server = new HttpListener())
            using (FormLogin form = new FormLogin())
            {
                GlobalState.DefaultText = "http://127.0.0.1:" + Ui.FreePort() + "/";
                server.Prefixes.Add(GlobalState.DefaultText);
                server.Start();
                // The listener handles exactly one request. It replies with an encrypted message
                // and returns the method, path and body for checking afterwards.
                Task<string> seen = Task.Run(() =>
                {
                    HttpListenerContext context = server.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    byte[] reply = Encoding.UTF8.GetBytes(HelperUtils.Encrypt("账号已到期"));
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                    return context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + body;
                });
                form.Show();
                form.Controls.OfType<ComboBox>().Single().Text = "carol";
                form.tbUserPass.Text = "pw";
                try
                {
                    // The form decrypts the reply and shows it as its only message box.
                    Assert.Equal(new[] { "账号已到期" }, Ui.Answering(((Button)form.AcceptButton).PerformClick));
                }
                finally
                {
                    GlobalState.DefaultText = address;
                }
                // The body carries the action fields in plain text and the encrypted parameters
                // after Params=.
                Assert.StartsWith("POST /public/helper.php ActName=Account&ActType=LogIn&Params=", await seen);
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
            }
        }
    }
}
