// Stand-in for WPF's System.Windows.MessageBox (PresentationFramework.dll): the WinForms message box.
namespace System.Windows
{
    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2, Yes = 6, No = 7 }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText) => Show(messageBoxText, "");

        /// <summary>
        /// Shows a Windows Forms box instead of a WPF one; its DialogResult codes 0, 1, 2, 6 and 7
        /// equal WPF's.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption) =>
            (MessageBoxResult)System.Windows.Forms.MessageBox.Show(messageBoxText, caption);
    }
}
