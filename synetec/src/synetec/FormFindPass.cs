using System.Runtime.CompilerServices;

namespace synetec
{
    /// <summary>
    /// 找回密码（授权服务器上的找回不在代码中，窗口只能关闭）
    /// </summary>
    public class FormFindPass : PlainDialog
    {
        /// <summary>
        /// Only the title is set here; everything else comes from PlainDialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormFindPass()
            : base("找回密码")
        {
        }
    }
}
