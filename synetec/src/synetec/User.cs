/*
 * Holds a remembered login plus the contact, machine and agent fields sent in requests. XML
 * serialization skips UserPass and instead writes SavedPass under the element name UserPass,
 * encrypted with Windows data protection for the current user. JSON output omits SavedPass.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace synetec
{
    /// <summary>
    /// 用户信息：记住的登录用户（user.xml），以及发给授权服务器的请求
    /// </summary>
    public class User
    {
        public string UserName { get; set; }

        [XmlIgnore]
        public string UserPass { get; set; }

        /// <summary>
        /// user.xml 里的密码：按当前系统用户加密保存；加密前存下的明文照原样读入
        /// </summary>
        [XmlElement("UserPass"), JsonIgnore]
        public string SavedPass
        {
            get
            {
                // Null or empty passwords are written unchanged. Others are UTF-8 encoded,
                // encrypted for the current Windows user without extra entropy and stored as
                // Base64, so only that user can decrypt them again.
                return string.IsNullOrEmpty(UserPass) ? UserPass : Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(UserPass), null, DataProtectionScope.CurrentUser));
            }
            set
            {
                try
                {
                    // Reverses the getter: Base64 decode, decrypt for the current user, then UTF-8
                    // decode.
                    UserPass = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser));
                }
                catch (Exception e) when (e is FormatException || e is CryptographicException)
                {
                    // Text that is not Base64 or cannot be decrypted is kept as it stands. That
                    // covers a password saved before encryption, and ciphertext from another
                    // Windows user.
                    UserPass = value;
                }
            }
        }

        public bool Selected { get; set; }

        public string Site { get; set; }

        public string Token { get; set; }

        public string TimeNum { get; set; }

        public string Contact { get; set; }

        public string Tel { get; set; }

        public string QQ { get; set; }

        public string WeChat { get; set; }

        public string Company { get; set; }

        public string VerifyCode { get; set; }

        public string MachineCode { get; set; }

        public string Agent { get; set; }
    }
}
