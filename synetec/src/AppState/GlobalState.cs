/*
 * Process-wide settings and run state kept as public static fields, so every part of the program
 * reads and writes the same single copy. No instance is ever needed; each field is reached through
 * the class name.
 */
using System;
using System.Windows.Forms;
using CefSharp;

namespace AppState
{
    /// <summary>
    /// 全局变量
    /// </summary>
    internal class GlobalState
    {
        /// <summary>
        /// Until something assigns them, the flags start false, the counts at zero, the strings
        /// null and the times at DateTime.MinValue.
        /// </summary>
        public static bool IsEnabled;

        public static bool IsInitialized;

        public static DateTime LastCheckTime;

        public static string ServerAddress;

        public static bool IsConnected;

        public static string TitleTemplate;

        public static string AccountPassword;

        /// <summary>
        /// Read from string-table entry 2746 once, when the class's static fields are first
        /// touched, not on each access.
        /// </summary>
        public static string DefaultText = Resources2.StringTable.Get(2746);

        public static string ProfileName;

        public static string ProfileKey;

        public static string LastError;

        public static bool IsAutoRetry;

        public static string LastResult;

        public static int RetryCount;

        public static int MaxRetries;

        public static int DelaySeconds;

        public static DateTime LastRefreshTime;

        public static string OutputPath;

        public static string StatusText;

        public static bool IsDebugMode;

        public static bool IsSilent;

        public static bool IsCompleted;
    }
}
