/*
 * Handles the protocol command: the -v value goes to the protocol parser, and parse failures
 * become message boxes and distinct return codes. After a successful parse it may run a package
 * environment check. The check runs only when the lock file is not held and the reminder interval
 * stored in user config has passed. It then locks the file, reads the package config, dedupes
 * packages by Id and keeps the quick-check ones. mainBusiness checks them, and its Complete state
 * opens a prompt listing installed packages whose integrity or version does not match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALVITIX.CommandParser;
using VALVITIX.EnvAssist.Forms;
using VALVITIX.HttpProtocol;
using Timer = System.Timers;
using System.Windows.Forms;
using VALVITIX.EnvAssist.Utils;
using VALVITIX.Windows.Dialogs;
using VALVITIX.EnvAssist.Definitions;
using System.Diagnostics;
using Environment = System.Environment;
using VALVITIX.AppSettings;
using Mono.Options;

namespace VALVITIX.EnvAssist.Commands
{
    [Command("跳转其他程序", "protocol")]
    class CommandProtocol : AbstractCommand
    {
        /// <summary>
        /// Raw protocol string, set by the v|value option when options are parsed; Execute passes
        /// it to the parser.
        /// </summary>
        private string _value;
        /// <summary>
        /// Runs the package check and is also handed to the update prompt, so both use the same
        /// instance.
        /// </summary>
        private MainBusiness mainBusiness = new MainBusiness();
        /// <summary>
        /// Assigned in Execute before Check starts; the state-change handler reads it to find
        /// packages that need an update.
        /// </summary>
        private List<PackageInfo> packageinfos = new List<PackageInfo>();
        private FrmUpdatePrompt Update;
        public CommandProtocol()
        {
            // Registers -v/--value, which requires a value and stores it in _value.
            this._opts = new OptionSet
            {
                {"v|value=", "protocol value", (v) => _value = v},
            };
        }

        /// <summary>
        /// 根据 GUID 分组去重环境检查的可选项
        /// </summary>
        /// <param name="packageInfos"></param>
        /// <returns></returns>
        public List<PackageInfo> requiredCheckedPackages(List<PackageInfo> packageInfos)
        {
            var keyValues = new Dictionary<string, PackageInfo>();
            var newPackageInfos = new List<PackageInfo>();
            // The first occurrence of each Id wins and later duplicates are skipped, so Ids A, B,
            // A keep only the first A and B.
            for (int i = 0; i < packageInfos.Count; i++)
            {
                if (keyValues.ContainsKey(packageInfos[i].Id))
                {
                    continue;
                }
                else
                {
                    keyValues.Add(packageInfos[i].Id, packageInfos[i]);
                }
            }
            // Only deduplicated packages with IsSupportQuickCheck set are returned; an empty input
            // gives an empty list.
            foreach (var item in keyValues.Values)
            {
                if (item.IsSupportQuickCheck)
                    newPackageInfos.Add(item);
            }
            return newPackageInfos;

        }

        /// <summary>
        ///  组件状态更改事件
        /// </summary>
        public void mainBusiness_CheckStateChanged(object sender, CheckStateChangedEventArgs e)
        {
            bool showPrompt = false;
            var updatePackageInfos = new List<PackageInfo>();
            // Only Complete is handled; Checking and Error do nothing here.
            switch (e.PackageState)
            {
                case PackageCheckState.Complete:
                    foreach (var item in packageinfos)
                    {
                        // A package needs updating when it is installed but fails the integrity
                        // check, the version check, or both; uninstalled packages are never
                        // offered.
                        if ((item.IsInstalled) && !(item.IsIntegrityMatch && item.IsVersionMatch))
                        {
                            showPrompt = true;
                            updatePackageInfos.Add(item);
                        }
                    }
                    if (showPrompt)
                    {
                        // Shown modal and top-most, so the handler waits until the user closes it.
                        var updatePrompt = new FrmUpdatePrompt(updatePackageInfos, mainBusiness);
                        updatePrompt.XmIsTopMost = true;
                        updatePrompt.ShowDialog();
                    }
                    break;
            }
        }

        private bool IsUpdateCheckDue()
        {
            var baseTimeStr = UserConfigStorage.Instance.GetValue("NowTime", null);
            var remindDaysAfters = UserConfigStorage.Instance.GetValue("RemindDaysAfter", null);
            bool isDue = false;
            // Both settings empty or missing means first use, so the check is due.
            if (string.IsNullOrEmpty(baseTimeStr) && string.IsNullOrEmpty(remindDaysAfters))
            {
                //第一次使用
               return isDue = true;
            }
            else
            {
                // If only one setting exists, or either fails to parse, the result stays false.
                if (baseTimeStr != null && remindDaysAfters != null)
                 {
                    System.DateTime baseTime;
                    int remindDays;
                    if (DateTime.TryParse(baseTimeStr, out baseTime) && int.TryParse(remindDaysAfters, out remindDays))
                     {
                        // Compares calendar dates only: with RemindDaysAfter of 7, a time stored
                        // at any hour of one day becomes due from the start of the seventh day
                        // after it.
                        if (baseTime.AddDays(remindDays).Date <= System.DateTime.Now.Date)
                            return isDue = true;
                        }
                 }
            return isDue;
            }
        }

        public override int Execute()
        {
            FrmSplashMini.SetSplashTip("正在启动...");
            try
            {
                GlobalContexts.Logger.Debug("协议内容：" + _value);
                // Protocol errors surface as ProtocolException; an app code of EA ends the command
                // here with 0 and skips the update check.
                string appCode = ValvitixProtocolParser.ExecuteProtocol(_value);
                if (appCode == "EA")
                {
                    return 0;
                }
            }
            catch (ProtocolException ex)
            {
                // Return codes: -1 for a protocol error, 3 for a user cancel, 1 for any other
                // failure, 2 for a config read failure, and 0 otherwise.
                GlobalContexts.Logger.Error("协议处理异常，", ex);
                XmTaskDialogCommandButtonInfo[] commandButtons = null;
                // Errors that ask for installation through the environment tool get an extra
                // dialog button that opens that tool.
                if (ex.Message.Contains("请通过环境检测工具安装"))
                {
                    var buttonInfo = new XmTaskDialogCommandButtonInfo
                    {
                        ButtonDialogResult = DialogResult.OK,
                        HeaderText = "打开环境检测工具",
                        HeaderImage = VALVITIX.Utils.ResUtil.GetResAsImage("logo.ico"),
                    };
                    // Clicking hides the dialog's form and starts this program's entry executable
                    // again with the web command and the generated parameters.
                    buttonInfo.ButtonClicked += (o, args) =>
                    {
                        (o as Control).FindForm().Hide();//隐藏窗口
                        var arg = new[]
                        {
                            "web",
                            "-v=" + Program.GenerateWebParams(Definitions.Roles.RoleType.Agency, Definitions.Regions.RegionType.BeiJingVersion)
                        };
                        System.Diagnostics.Process.Start(VALVITIX.Utils.PathUtil.GetEntryFilePath(), string.Join(" ", arg));
                    };
                    commandButtons = new[] { buttonInfo };
                }
                Windows.Dialogs.MsgBoxEx.ShowInternal(null, ex.Message, "远帆招标助手", null,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1,
                    commandButtons, null);
                return -1;
            }
            catch (Exception e)
            {
                // A cancellation message is not treated as an error: no log and no dialog, just 3.
                if (e.Message.Contains("操作已被用户取消"))
                {
                    return 3;
                }

                GlobalContexts.Logger.Error("协议处理异常，", e);
                Windows.Dialogs.MsgBoxEx.Error("启动失败，" + e.Message, e);
                return 1;
            }

            // When IsFileLocked reports a lock, the check is skipped and 0 is returned.
            if (GlobalContexts.IsFileLocked())
            {
                return 0;
            }
            if (IsUpdateCheckDue())
            {
                FrmSplashMini.CloseSplash();
                // The lock is taken before the config read and the check.
                GlobalContexts.LockFile();
                try
                {
                    var configStorage = new ConfigStorage();
                    var configInfo = configStorage.Read();
                    // Packages from the config go through the Id dedupe and the quick-check
                    // filter.
                    packageinfos = requiredCheckedPackages(configInfo.Packages);
                }
                catch (System.Exception)
                {
                    //程序异常退出，或者用户关闭程序时 会导致配置文件读取异常，
                    //返回非零值让浏览器提示用户再次点击，重新唤起小助手
                    return 2;
                }

                // The handler is attached before Check, so the Complete state reaches it and the
                // update prompt can open.
                mainBusiness.CheckStateChanged += mainBusiness_CheckStateChanged;
                mainBusiness.Check(packageinfos);
            }
            return 0;
        }
    }
}
