using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VALVITIX.Windows.Dialogs;

namespace VALVITIX.Protocol.BrowserAsso
{
    static class Program
    {
        /// <summary>
        /// 示例平台协议修复工具：关闭浏览器后，为所有浏览器关联 VALVITIX 协议
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // 修改 Local State 前 Chrome 必须退出
            using (var closer = new FrmProcessCloser(new Dictionary<string, string> { { "chrome", "Google Chrome" } }))
            {
                if (closer.ShowDialog() != DialogResult.OK)
                    return;
            }
            try
            {
                var handler = new BrowserProtocolHandler();
                handler.Asso("VALVITIX", false);
                if (handler.GetAllBrowserAssos().All(m => m.Check("VALVITIX")))
                    MsgBox.Info("协议修复成功！");
                else
                    MsgBox.Error("协议修复失败，请重试！");
            }
            catch (Exception ex)
            {
                MsgBox.Error("协议修复失败！", ex);
            }
        }
    }
}
