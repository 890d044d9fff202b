using System;
using System.Security.Cryptography;
using System.Text;

namespace synetec.Com
{
    /// <summary>
    /// 软件注册：本机的机器码
    /// </summary>
    public class SoftReg
    {
        /// <summary>
        /// 由机器名、处理器数和系统平台算出的 24 位机器码，同一台机器每次相同
        /// </summary>
        public string GetMachineCode()
        {
            string info = Environment.MachineName + "|" + Environment.ProcessorCount + "|" + Environment.OSVersion.Platform + "|" + Environment.Is64BitOperatingSystem;
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(info));
                return BitConverter.ToString(hash).Replace("-", "").Substring(0, 24);
            }
        }
    }
}
