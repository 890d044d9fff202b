/*
 * A PlainDialog titled 推广 with nothing but the inherited Close button.
 */
using System.Runtime.CompilerServices;

namespace synetec
{
    /// <summary>
    /// 推广信息
    /// </summary>
    public class FormTuiGuang : PlainDialog
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormTuiGuang()
            : base("推广")
        {
        }
    }
}
