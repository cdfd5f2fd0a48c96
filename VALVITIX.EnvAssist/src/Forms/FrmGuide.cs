using System;
using System.Diagnostics;
using System.Windows.Forms;
using VALVITIX.EnvAssist.Definitions.Regions;
using VALVITIX.EnvAssist.Definitions.Roles;
using VALVITIX.Windows.Dialogs;
using VALVITIX.Windows.Forms;

namespace VALVITIX.EnvAssist.Forms
{
    /// <summary>
    /// 未指定启动命令时显示的引导窗体：说明启动方式，并可直接选择角色开始检测
    /// </summary>
    public partial class FrmGuide : FrmStyleBase
    {
        public FrmGuide()
        {
            InitializeComponent();
        }

        private void buttonAgency_Click(object sender, EventArgs e)
        {
            StartCheck(RoleType.Agency);
        }

        private void buttonInviter_Click(object sender, EventArgs e)
        {
            StartCheck(RoleType.Inviter);
        }

        private void buttonBidder_Click(object sender, EventArgs e)
        {
            StartCheck(RoleType.Bidder);
        }

        private void buttonPro_Click(object sender, EventArgs e)
        {
            StartCheck(RoleType.Pro);
        }

        /// <summary>
        /// 以 web 命令重新启动本程序，检测所选角色的环境
        /// </summary>
        void StartCheck(RoleType role)
        {
            // The region is always BeiJingVersion here, whichever role is chosen.
            var args = "web -v=" + Program.GenerateWebParams(role, RegionType.BeiJingVersion);
            try
            {
                // A new instance runs the check. This process only starts it.
                Process.Start(Application.ExecutablePath, args);
            }
            catch (Exception ex)
            {
                GlobalContexts.Logger.Error("启动失败", ex);
                MsgBoxEx.Error("启动失败，" + ex.Message, ex);
                return;
            }
            // OK is set only after the start succeeded. On failure the guide stays open for
            // another try.
            DialogResult = DialogResult.OK;
        }
    }
}
