/*
 * Controls a broadband dial-up connection by running the external program named in entry 2676.
 * Name is read from the registry on every access, and UserName and UserPass hold the credentials.
 * Connect and Disconnect each start that program hidden, with its standard streams redirected, and
 * block the calling thread until it exits. UserName and UserPass must be set before Connect,
 * because Connect formats them into the program's arguments.
 */
using System.Diagnostics;

namespace synetec
{
    /// <summary>
    /// 宽带拨号连接
    /// </summary>
    public class Adsl
    {
        /// <summary>
        /// 宽带拨号名称
        /// </summary>
        public string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Reads value 2630 under key 2548 in the local-machine hive. A missing key or a
                // missing value both give null here.
                var registryValue = RegistryHelpers.GetRegistryValue(Resources2.StringTable.Get(2548), Resources2.StringTable.Get(2630));
                if (registryValue != null)
                {
                    // ToString turns a value of any registry type into text.
                    return registryValue.ToString();
                }
                // Fallback name used when the registry holds no value.
                return Resources2.StringTable.Get(2664);
            }
        }
        /// <summary>
        /// 宽带账号
        /// </summary>
        public string UserName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }
        /// <summary>
        /// 宽带密码
        /// </summary>
        public string UserPass
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 断开宽带连接
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Disconnect()
        {
            using (var process = new Process())
            {
                process.StartInfo.FileName = Resources2.StringTable.Get(2676);
                process.StartInfo.UseShellExecute = false;
                // Fixed arguments from entry 2694. Unlike Connect, these use no name or
                // credentials.
                process.StartInfo.Arguments = Resources2.StringTable.Get(2694);
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.CreateNoWindow = true;
                // Start throws if the program in entry 2676 cannot be found, and the using block
                // still disposes the Process.
                process.Start();
                // The redirected pipes are closed and drained until the dialler exits, so it
                // cannot block on them and its handles are released.
                process.StandardInput.Close();
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // Waits with no timeout, so a dialler that never exits blocks this thread
                // indefinitely.
                process.WaitForExit();
            }
        }
        /// <summary>
        /// 连接宽带
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Connect()
        {
            using (var process = new Process())
            {
                process.StartInfo.FileName = Resources2.StringTable.Get(2676);
                process.StartInfo.UseShellExecute = false;
                // Fills the format in entry 2720 with the connection name, account and password,
                // in that order. A null account or password formats as empty text.
                process.StartInfo.Arguments = string.Format(Resources2.StringTable.Get(2720), Name, UserName, UserPass);
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.CreateNoWindow = true;
                process.Start();
                // The redirected pipes are closed and drained until the dialler exits, so it
                // cannot block on them and its handles are released.
                process.StandardInput.Close();
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // Returns only after the program exits; its output lines are read and dropped,
                // because no handler is attached.
                process.WaitForExit();
            }
        }
    }
}
