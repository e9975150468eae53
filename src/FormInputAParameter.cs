using System.IO;

namespace PrivoNia
{
    /// <summary>
    /// 输入一个参数(模板名称等); the checker must accept the text before OK closes the dialog.
    /// </summary>
    public class FormInputAParameter : FormInputAString
    {
        /// <summary>
        /// A name must not be empty and must be usable as a file name, since templates are saved by name.
        /// </summary>
        public class RenameChecker : IADataChecker
        {
            public override bool Check(string sValue)
            {
                if (string.IsNullOrEmpty(sValue))
                {
                    this.ErrorInfo = "名称不能为空";
                    return false;
                }
                if (sValue.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || sValue.IndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) >= 0)
                {
                    this.ErrorInfo = "名称中不能含有\\/:*?\"<>|等字符";
                    return false;
                }
                return true;
            }
        }

        public string m_sValue { get { return Value; } }

        public FormInputAParameter(string sPrompt, string sDefault, IADataChecker checker)
            : base(sPrompt, sDefault, checker)
        {
            Text = "输入参数";
        }
    }
}
