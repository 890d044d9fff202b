using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace synetec.Com
{
    /// <summary>
    /// 常用的字符串处理
    /// </summary>
    public class HelperUtils
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// 授权服务器通讯的密钥（厂商的密钥不在项目中，这是本项目自定的）
        /// </summary>
        private static readonly byte[] key = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("synetec"));

        /// <summary>
        /// 截取 start 之后、其后第一个 end 之前的文字；找不到时为空
        /// </summary>
        public static string CutFixed(string str, string start, string end)
        {
            int begin = str.IndexOf(start, StringComparison.Ordinal);
            if (begin < 0)
            {
                return "";
            }
            begin += start.Length;
            int stop = str.IndexOf(end, begin, StringComparison.Ordinal);
            return stop < 0 ? "" : str.Substring(begin, stop - begin);
        }

        /// <summary>
        /// 去掉所有空白和换行
        /// </summary>
        public static string ReplaceTrim(string str)
        {
            return Regex.Replace(str, @"\s", "");
        }

        /// <summary>
        /// 去掉所有 HTML 标签，只留文字
        /// </summary>
        public static string ClearHTML(string str)
        {
            return Regex.Replace(str, "<[^>]*>", "");
        }

        /// <summary>
        /// 去掉脚本、样式和内嵌框架，其余的 HTML 保留
        /// </summary>
        public static string CheckHTML(string str)
        {
            return Regex.Replace(str, @"<(script|style|iframe)\b[^>]*>.*?</\1\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        /// <summary>
        /// 最多保留前 len 个字符
        /// </summary>
        public static string CutLen(string str, int len)
        {
            return str.Length > len ? str.Substring(0, len) : str;
        }

        /// <summary>
        /// 0 到 max - 1 之间的随机数
        /// </summary>
        public static int GetARandNum(int max)
        {
            lock (random)
            {
                return random.Next(max);
            }
        }

        /// <summary>
        /// 当前时间的刻度数，与授权服务器回复中的时间同一格式
        /// </summary>
        public static string GetTimeNumStr()
        {
            return DateTime.Now.Ticks.ToString();
        }

        /// <summary>
        /// 加密发给授权服务器的请求，结果为十六进制文字，可直接放进表单
        /// </summary>
        public static string Encrypt(string str)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(key, key))
            {
                byte[] data = Encoding.UTF8.GetBytes(str);
                return BitConverter.ToString(encryptor.TransformFinalBlock(data, 0, data.Length)).Replace("-", "");
            }
        }

        /// <summary>
        /// 解密授权服务器的回复，与 Encrypt 相对
        /// </summary>
        public static string Decrypt(string str)
        {
            byte[] data = new byte[str.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(str.Substring(i * 2, 2), 16);
            }
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(key, key))
            {
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// 全角转半角
        /// </summary>
        public static string ToBanJiao(string str)
        {
            char[] chars = str.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] == '\u3000')
                {
                    chars[i] = ' ';
                }
                else if (chars[i] >= '\uFF01' && chars[i] <= '\uFF5E')
                {
                    chars[i] = (char)(chars[i] - 0xFEE0);
                }
            }
            return new string(chars);
        }

        /// <summary>
        /// 过滤会破坏请求的字符：引号、尖括号和分号
        /// </summary>
        public static string FilterContent(string str)
        {
            return Regex.Replace(str, "[<>'\";]", "");
        }
    }
}
