using System.Runtime.CompilerServices;

namespace synetec
{
    /// <summary>
    /// 联系客服
    /// </summary>
    public class FormKeFu : PlainDialog
    {
        /// <summary>
        /// Only the title is set here; everything else comes from PlainDialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormKeFu()
            : base("联系客服")
        {
        }
    }
}
