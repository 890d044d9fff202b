/*
 * A PlainDialog titled 系统设置 with nothing but the inherited Close button.
 */
using System.Runtime.CompilerServices;

namespace synetec
{
    /// <summary>
    /// 系统设置
    /// </summary>
    public class FormSys : PlainDialog
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormSys()
            : base("系统设置")
        {
        }
    }
}
