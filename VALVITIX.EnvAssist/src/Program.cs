/*
 * Starts the assistant. It installs crash handlers, shows a splash, picks a working network route
 * and starts the auto-update check. It then URL-decodes the arguments and turns a Valvitix
 * protocol link, or an empty start in the ShanXi version, into a web or protocol command before
 * CommandBuilder dispatches it. Each listed fix tool is checked and repaired first. After the
 * command returns, the splash is closed and an empty log file is removed. GenerateWebParams builds
 * the encrypted role and region payload that the version switcher also uses.
 */
#region

using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VALVITIX.CommandParser;
using VALVITIX.EnvAssist.Definitions;
using VALVITIX.EnvAssist.Definitions.Regions;
using VALVITIX.EnvAssist.Definitions.Roles;
using VALVITIX.EnvAssist.FixTools;
using VALVITIX.EnvAssist.Forms;
using VALVITIX.EnvAssist.Properties;
using VALVITIX.AppSettings;
using VALVITIX.HttpProtocol;
using VALVITIX.Utils;
using VALVITIX.Windows.Forms;
using VALVITIX.Windows.Dialogs;
using Console = System.Console;
using System.Net.Security;
#endregion

namespace VALVITIX.EnvAssist
{
	/// <summary>
	///     工具入口
	/// </summary>
	internal static class Program
	{
		/// <summary>
		///     应用程序的主入口点。
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			// 复制参数用于下面的解析
			string[] originalArgs = new string[args.Length];
			// The copy keeps the arguments as received, before the decoding and rewriting below,
			// for the debug UDP message.
			Array.Copy(args, originalArgs, args.Length);

			// CatchException sends UI-thread exceptions to ThreadException, and other threads
			// reach the AppDomain handler; both end in HandleException.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			Application.ThreadException += Application_ThreadException;

			AppDomain.CurrentDomain.UnhandledException +=
				CurrentDomain_UnhandledException;

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			FrmSplashMini.OnClosedByUser += (s, e) => Environment.Exit(0);
			FrmSplashMini.ShowSplash();
			FrmSplashMini.SetSplashTip("正在检测代理设置...");
			// This first access to GlobalContexts runs its static constructor, so the paths,
			// logger and config check are set up here. AutoSelect returns false when neither the
			// system proxy nor a direct connection can fetch the mapping file.
			var isOffline = !ProxyAutoSelector.Instance.AutoSelect(GlobalContexts.AppMappingUrl);
			if (isOffline)
				GlobalContexts.IsOfflineEnvironment = true;
			GlobalContexts.Logger.Info("正在启动程序...");
			GlobalContexts.Logger.Info(Environment.CommandLine);

			// 初始化皮肤引擎
			FrmStyleBaseSkinEngine.InitSkin(new FrmStyleBaseSkinInfo
			{
				Icon = ResUtil.GetResAsIcon("logo.ico")
			});

			// 全局策略
			ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback((obj, x509, chain, errors) => errors == SslPolicyErrors.None);

			if (args.Length == 0)
			{
				// A single empty argument keeps args[0] valid for the protocol check and marks the
				// default start below.
				args = new[] { "" };
			}
			// 先对url进行预处理
			for (int i = 0; i < args.Length; i++)
			{
				args[i] = args[i].Replace("&amp;", "&").Replace("%3a", ":").Replace("%3A", ":").Replace("%26", "&").Replace("%2f", "/").Replace("%2F", "/");
			}
			// 升级流程
			UpgradHelper.AutoUpdate(args, GlobalContexts.AUTOUPDATE_XML_PATH, "/client/tools-product/EA/AutoUpdateConfig.xml");

			FrmSplashMini.SetSplashTip("正在读取服务器配置...");
			// Initialized with the mapping URL and the offline flag found above, before any
			// protocol check.
			ValvitixProtocolParser.Initialize(new Uri(GlobalContexts.AppMappingUrl), GlobalContexts.IsOfflineEnvironment);
			if (ValvitixProtocolParser.IsValvitixProtocol(args[0]))
			{
				string appCode;
				string appArgs;
				ValvitixProtocolParser.ParseAppCodeAndAppArgs(args[0], out appCode, out appArgs);
				// A link whose app code is EA becomes the web command with its app arguments; a
				// link for any other app goes to the protocol command unchanged.
				if (appCode == "EA")
				{
					args = new string[] { "web", "-v=" + appArgs };
				}
				else
				{
					args = new string[] { "protocol", "-v=" + args[0] };
				}
			}
			else
			{
				// 变更默认启动方式
				if (args.Length == 1 && args[0].Length == 0)
				{
					// Only an argument-less start in the ShanXi version is redirected, to the web
					// command with the Bidder role and ShanXi region; other starts reach the
					// parser as they are.
					if (GlobalContexts.IsShanXiVersion)
					{
						var role = RoleType.Bidder;
						var region = Definitions.Regions.RegionType.ShanXiVersion;

						args = new string[] { "web", "-v=" + GenerateWebParams(role, region) };
					}
				}
			}

			#region 用于调试的UDP数据

			// When Debugger_Enable is 1 and Debugger_Port is non-zero, the raw arguments are sent
			// as one UTF-8 UDP datagram to that port on 127.0.0.1.
			if (UserConfigStorage.Instance.GetValue<int>("Debugger_Enable") == 1)
			{
				int port = UserConfigStorage.Instance.GetValue<int>("Debugger_Port");
				if (port != 0)
				{
					var client = new UdpClient();
					var data = Encoding.UTF8.GetBytes(string.Join(" ", originalArgs));
					client.Send(data, data.Length, new IPEndPoint(IPAddress.Parse("127.0.0.1"), port));
				}
			}
			#endregion

			var fixTools = new IFixTool[]
			{
				new FixTools.RegValvitixProtocolFixTool(),
				new FixTools.RegValvitixFileRelationFixTool(),
				new FixTools.FIPSFixTool()

			};
			foreach (var fixTool in fixTools)
			{
				// Tools run in the listed order; a failed fix is logged and the next tool still
				// runs.
				if (fixTool.Check() == false)
				{
					var id = fixTool.Name;
					GlobalContexts.Logger.Info($"正在修复{id}...");
					SplashFormHelper.SetTip($"正在修复{id}...");
					try
					{
						fixTool.Fix();
						GlobalContexts.Logger.Info($"修复{id}完成!");
						SplashFormHelper.SetTip($"修复{id}完成!");
					}
					catch (Exception ex)
					{
						GlobalContexts.Logger.Error($"修复{id}失败", ex);
					}
				}
			}
			// Unknown commands go to UnknownCommandHandler; the cleanup below runs once Execute
			// returns.
			new CommandBuilder().SetUnknownCommandHandler(UnknownCommandHandler).GetCommand(args).Execute();
			// 启动窗体在独立的前台线程中运行，命令结束时仍打开（如 protocol 无需检测时）会让进程无法退出
			FrmSplashMini.CloseSplash();

			DeleteEmptyLogFile();
		}




		/// <summary>
		/// Closes the splash before showing the guide window modally; the args text is not used.
		/// </summary>
		private static void UnknownCommandHandler(string args)
		{
			FrmSplashMini.CloseSplash();

			var frm = new FrmGuide();

			frm.ShowDialog();
		}
		/// <summary>
		/// Returns the Base64 AES encryption of a StartupArgument's JSON with only Role and Region
		/// set; callers prefix it with the web command.
		/// </summary>
		internal static string GenerateWebParams(RoleType role, RegionType region)
		{
			StartupArgument startupArgument = new StartupArgument();
			startupArgument.Role = role;
			startupArgument.Region = region;
			// 将角色和区域序列化为json
			string json = Newtonsoft.Json.JsonConvert.SerializeObject(startupArgument);
			// 加密
			return new CryptographyAES().EncryptToBase64(json);
		}


		private static void DeleteEmptyLogFile()
		{
			try
			{
				// 这里关闭日志文件是为了能删除掉用过的日志文件
				GlobalContexts.Logger.Logger.Dispose();

				// If the log was never created, FileInfo.Length throws and the catch ignores it;
				// only a zero-byte log is deleted.
				if (new System.IO.FileInfo(GlobalContexts.LOG_FILE_PATH).Length == 0)
				{
					System.IO.File.Delete(GlobalContexts.LOG_FILE_PATH);
				}
			}
			catch (Exception)
			{
				// ignored
			}
		}

		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs
			e)
		{
			// ExceptionObject can be a non-Exception object; the cast then gives null and
			// HandleException does nothing.
			HandleException(e.ExceptionObject as Exception);
		}

		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			HandleException(e.Exception);
		}

		private static void HandleException(Exception ex)
		{
			if (ex != null)
			{
				var info = new StringBuilder();
				info.AppendLine("[系统版本]：" + Environment.OSVersion);
				info.AppendLine(@"[系统类型]：" + (EnvironmentUtil.Is64BitOperatingSystem() ? "x64" : "x86"));
				info.AppendLine("[.Net版本]：" + Environment.Version);
				info.AppendLine("[异常类型]：" + ex.GetType());
				info.AppendLine("[调用堆栈]：" + ex.StackTrace);

				GlobalContexts.Logger.Error(info);

				MsgBoxEx.Error(ex.Message, info.ToString());

				// Kill ends the process as soon as the error box is closed, so no later handler or
				// finally block runs.
				System.Diagnostics.Process.GetCurrentProcess().Kill();
				Environment.Exit(0);
			}
		}
	}
}
