/*
 * Reads values from the local-machine registry hive. It opens the hive in the 64-bit view on
 * 64-bit Windows, so a 32-bit process reads the same keys as a 64-bit one. GetRegistryValue opens
 * the key, reads one value, then disposes the key.
 */
using System;
using System.Windows.Forms;

namespace synetec
{
    /// <summary>
    /// 控制注册表的类
    /// </summary>
    public class RegistryHelpers
    {
        /// <summary>
        /// 获得本机的注册表段
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Microsoft.Win32.RegistryKey GetRegistryKey()
        {
            // Passing null returns the hive's base key itself.
            return GetRegistryKey(null);
        }
        /// <summary>
        /// 获得注册表的一段
        /// </summary>
        /// <param name="keyPath">要获得的那一段</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Microsoft.Win32.RegistryKey GetRegistryKey(string keyPath)
        {
            var localMachine = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem? Microsoft.Win32.RegistryView.Registry64: Microsoft.Win32.RegistryView.Registry32);
            // An empty or null path returns the base key. Otherwise OpenSubKey opens the key
            // read-only, or returns null if the key does not exist.
            return string.IsNullOrEmpty(keyPath) ? localMachine : localMachine.OpenSubKey(keyPath);
        }
        /// <summary>
        /// 获得在注册表中，某个路径值的值
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static object GetRegistryValue(string keyPath, string keyName)
        {
            using (var registryKey = GetRegistryKey(keyPath))
            {
                // Gives null when the key is missing; GetValue gives null when the value is
                // missing. The using block disposes the opened key.
                return registryKey?.GetValue(keyName);
            }
        }

    }
}
