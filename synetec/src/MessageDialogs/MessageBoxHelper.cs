/*
 * Shows WinForms message boxes with an information icon and a caption read from the string table,
 * either as a plain OK notice or as a Yes/No question.
 */
#pragma warning disable 1591
namespace MessageDialogs
{
    class MessageBoxHelper
    {
        public static void ShowMessage(string text)
        {
            System.Windows.Forms.MessageBox.Show(text, Resources2.StringTable.GetString(14114), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        public static System.Windows.Forms.DialogResult ConfirmYesNo(string text)
        {
            // The caller gets back DialogResult.Yes or DialogResult.No and must act on it, since
            // this method takes no action of its own.
            return System.Windows.Forms.MessageBox.Show(text, Resources2.StringTable.GetString(14114), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }
    }
}
