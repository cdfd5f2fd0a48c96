/*
 * Holds the program name for one uninstall step of a download solution.
 */
namespace VALVITIX.EnvAssist.Definitions.Solutions
{
    public class UninstallAction
    {
        /// <summary>
        /// 运行程序名称
        /// </summary>
        public string AppName { set; get; }
    }
}
