using System.Windows.Forms;

namespace synetec
{
    /// <summary>
    /// 支持输入法的窗体：登录窗口的基类
    /// </summary>
    public class ImeForm : Form
    {
    }
}
