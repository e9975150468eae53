namespace PrivoNia
{
    /// <summary>
    /// Base for input checks; this default accepts every value, so subclasses override Check and
    /// set ErrorInfo.
    /// </summary>
    public class IADataChecker
    {
        public string ErrorInfo { get; set; }
        /// <summary>
        /// The check logic, which needs to be overridden by subclasses
        /// </summary>
        public virtual bool Check(string sValue)
        {
            return true;
        }
    }
}
