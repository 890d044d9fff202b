using System.Runtime.CompilerServices;

namespace synetec
{
    /// <summary>
    /// 修改密码（授权服务器上的密码修改不在代码中，窗口只能关闭）
    /// </summary>
    public class FormEditPass : PlainDialog
    {
        /// <summary>
        /// Only the title is set here; everything else comes from PlainDialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormEditPass()
            : base("修改密码")
        {
        }
    }
}
