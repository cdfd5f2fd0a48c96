/*
 * Handles the "web" command by decoding a startup argument, rejecting it when it has no role, and
 * defaulting a missing region. It then enforces a single running instance through a file lock and
 * starts the main form after a FIPS check. Parse or validation failures are logged, shown to the
 * user and return 2. An already running instance returns 1, and normal completion returns 0.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VALVITIX.CommandParser;
using VALVITIX.EnvAssist.Definitions;
using VALVITIX.EnvAssist.FixTools;
using VALVITIX.EnvAssist.Forms;
using VALVITIX.Protocol.BrowserAsso;
using VALVITIX.Windows.Dialogs;
using VALVITIX.Windows.Forms;
using Mono.Options;

namespace VALVITIX.EnvAssist.Commands
{
    [Command("启动环境检测",new []{"web"})]
    class CommandWeb:AbstractCommand
    {
        private string _value;

        public CommandWeb()
        {
            // The "v" or "value" option stores its text in _value, which Execute hands to
            // ParseArgs.
            _opts = new OptionSet()
            {
                {
                    "v|value=", "web value",
                    v => _value = v
                }
            };
        }
        public override int Execute()
        {
            FrmSplashMini.CloseSplash();
            StartupArgument args = null;
            try
            {
                // Parse errors and a missing role both land in the catch below, so they are logged
                // and shown and return 2 before any lock is taken.
                args = ParseArgs(_value);
                if (args.Role == null)
                {
                    throw new Exception("当前账号无法启动环境检测工具，请更换账号！");
                }
                if (args.Region == null)
                {
                    args.Region = Definitions.Regions.RegionType.BeiJingVersion;
                }
            }
            catch (Exception ex)
            {
                GlobalContexts.Logger.Error("启动失败",ex);
                MsgBoxEx.Error($"启动失败，{ex.Message}",ex);
                return 2;
            }

            // The lock check comes after argument validation, so a bad argument reports its own
            // error even while another instance holds the lock.
            if (GlobalContexts.IsFileLocked())
            {
                MsgBoxEx.Info("应用已运行，请勿重复启动！");
                return 1;
            }
            GlobalContexts.LockFile();
            RunForm(args);
            return 0;
        }

        private static StartupArgument ParseArgs(string args)
        {
            StartupArgument arg = null;
            try
            {
                var aes = new CryptographyAES();
                string jsonArg = aes.DecryptFromBase64(args);
                arg = JsonConvert.DeserializeObject<StartupArgument>(jsonArg);
            }
            catch (Exception)
            {
                //读取老的参数
                JObject jo = new JObject();
                // Fallback for plain key=value pairs joined by '&': "a=1&b=2" becomes
                // {"a":"1","b":"2"} and is deserialized exactly like the decrypted JSON.
                var argsArr = args.Split(new []{'&'},StringSplitOptions.RemoveEmptyEntries);
                foreach (var argItem in argsArr)
                {
                    var arr = argItem.Split('=');
                    jo.Add(arr[0],arr[1]);
                }
                arg = JsonConvert.DeserializeObject<StartupArgument>(jo.ToString());
            }

            return arg;
        }

        private static void RunForm(StartupArgument args)
        {
            SplashFormHelper.ShowSplash<FrmSplash>();
            SplashFormHelper.SetTip("正在加载中...");
            // Lets the splash paint before the FIPS check and the main form's construction occupy
            // the UI thread.
            Application.DoEvents();

            var fipsFixTool = new FIPSFixTool();
            // When Check returns false the process exits with code 0 right after the message, so
            // the main form never opens in that run.
            if (!fipsFixTool.Check())
            {
                MsgBoxEx.Info("FIPS设置已调整，为了立即生效，请重新打开环境检测工具！");
                Environment.Exit(0);
            }
            // Blocks until the main form closes, so Execute returns 0 only after the window is
            // gone.
            System.Windows.Forms.Application.Run(new FrmMain(args));
        }
    }
}
