/*
 * Holds the process-wide settings of the assistant and computes them once in the static
 * constructor, which runs on the first access to any member. Server URLs come from app settings
 * with built-in defaults. The data, download, user config and log paths are built from %appdata%
 * and the configured region, and the logger is created on that log path. The user config file is
 * then test-read and deleted if reading throws. The lock-file helpers test for and hold a lock on
 * lock.file in the same data folder, and the version switcher relaunches the executable with
 * encrypted start arguments.
 */
#region

using System;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using VALVITIX.EnvAssist.Definitions.Regions;
using VALVITIX.EnvAssist.Forms;
using VALVITIX.AppSettings;
using VALVITIX.Log;
using VALVITIX.Utils;
using VALVITIX.Windows.Dialogs;

#endregion

namespace VALVITIX.EnvAssist
{
	public static class GlobalContexts
	{
		/// <summary>
		///     是否是山西版
		/// </summary>
		public static bool IsShanXiVersion = false;

		#region 资源路径

		/// <summary>
		/// 全量配置文件url
		/// </summary>
		public static readonly string CONFIG_XML_PATH = AppSettingsUtil.Instance.GetValue("configXmlPath",
			"https://tools.example/client/tools-product/test/PackagesCheckConfig.xml");

		/// <summary>
		/// 自动升级配置文件url
		/// </summary>
		public static readonly string AUTOUPDATE_XML_PATH = AppSettingsUtil.Instance.GetValue("autoUpdateXmlPath",
			"https://tools.example/client/tools-product/EA-shanxi/AutoUpdateConfig.xml");

		/// <summary>
		/// 日志输出的文件路径
		/// </summary>
		public static readonly string LOG_FILE_PATH = null;

		/// <summary>
		/// 用于下载临时文件的目录
		/// </summary>
		public static readonly string DOWNLOAD_FILE_DIR = null;

		/// <summary>
		/// 工具的临时目录
		/// </summary>
		public static readonly string USER_CONFIG_PATH = null;

		#endregion

		#region 各配置项

		/// <summary>
		///     工具的名称
		/// </summary>
		public static readonly string AppName = "示例招标采购平台环境检测助手";


		/// <summary>
		/// 工具默认的日志处理器
		/// </summary>
		public static ILog Logger
		{
			get;
			private set;
		}

		#endregion


		#region 工具支持

		public static readonly string APP_USER_DATA_DIR = null;

		#endregion

		//得到这个AppDomain的当前Principal对象   

		public static bool IsRunInAdmin = false;

		/// <summary>
		/// The field initializers run before this body, so the URL fields are already set here; the
		/// readonly path fields get their values only in this body.
		/// </summary>
		static GlobalContexts()
		{
			WindowsIdentity wi = WindowsIdentity.GetCurrent();
			WindowsPrincipal wp = new WindowsPrincipal(wi);

			// IsInRole checks the token the process runs with, so a non-elevated start under an
			// administrator account gives false when UAC is on.
			IsRunInAdmin = wp.IsInRole(WindowsBuiltInRole.Administrator);


			// 最先得到区域类型
			var initRegionType =
				AbstractEnumType.Parse<RegionType>(
					AppSettingsUtil.Instance.GetValue("initRegion", ""));
			// Only the exact ShanXiVersion value turns the flag on; any other initRegion value
			// leaves it false.
			IsShanXiVersion = initRegionType == RegionType.ShanXiVersion;

			// 获取工具的临时目录
			////得到%appdata%目录,环境变量
			var data_path = Environment.GetEnvironmentVariable("appdata") +
				 @"\VALVITIX.EnvAssist";
			if (IsShanXiVersion)
			{
				// The ShanXi build gets its own folder, e.g. %appdata%\VALVITIX.EnvAssist(山西版), so
				// its downloads, config, logs and lock file stay apart from the default build.
				data_path += "(山西版)";
			}
			APP_USER_DATA_DIR = data_path;

			DOWNLOAD_FILE_DIR = data_path + @"\Downloads\";

			USER_CONFIG_PATH = data_path + @"\Config.xml";

			// The storage is pointed at the file here, before EnsureConfig reads it at the end of
			// this constructor.
			UserConfigStorage.InitConfigFilePath(USER_CONFIG_PATH);

			// 获取运行的进程数量
			var length = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length;
			// 大于1说明还存在其它进程，区分进程写入日志，防止冲突
			if (length > 1)
			{
				// With more than one process of this name running, each writes its own file, e.g.
				// process id 4120 logs to Log\Log_4120.log; a lone process uses Log\Log.log.
				LOG_FILE_PATH = data_path + @"\Log\Log_" + Process.GetCurrentProcess().Id + ".log";
			}
			else
			{
				LOG_FILE_PATH = data_path + @"\Log\Log.log";
			}

			#region 默认日志处理器

			// Created only after LOG_FILE_PATH is fixed; Program disposes its inner logger at exit
			// so that an empty log file can be deleted.
			Logger = LoggerManager.GetCustomLogger(typeof(GlobalContexts),
				LOG_FILE_PATH);

			#endregion

			try
			{
				EnsureConfig();
			}
			catch (Exception ex)
			{
				// A failure here, including a failed delete inside EnsureConfig, shows the error
				// and ends the process with exit code 0.
				MsgBoxEx.Error("配置文件读取失败，" + ex.Message, ex);
				Environment.Exit(0);
			}

		}

		private static void EnsureConfig()
		{
			try
			{
				// Reading any key makes the storage load the file; if that throws, the file is
				// deleted. Exceptions from File.Delete go up to the static constructor.
				UserConfigStorage.Instance.GetValue("test", (string)null);
			}
			catch (Exception)
			{
				File.Delete(USER_CONFIG_PATH);
			}
		}


		public static void ShowVersionSwitcherDialog(IWin32Window owner = null)
		{

			var operation_BeiJing = new XmTaskDialogCommandButtonInfo
			{
				HeaderText = "北京CA版",
				HeaderImage = EnvAssist.Properties.Resources.logo_bak,
			};

			// The click starts a new copy of this executable with the web command and encrypted
			// Full-role, BeiJing-region arguments, then ends the current process at once.
			operation_BeiJing.ButtonClicked += (obj, e) =>
			{
				// 获取参数
				var webArgs = "web -v" + Program.GenerateWebParams(Definitions.Roles.RoleType.Full,
					RegionType.BeiJingVersion);

				// 重启
				Process.Start(Application.ExecutablePath, webArgs);
				// 关闭自身
				Environment.Exit(0);
			};
			operation_BeiJing.ButtonDialogResult = DialogResult.OK;

			var operation_ShanXi = new XmTaskDialogCommandButtonInfo
			{
				HeaderText = "山西CA版",
				HeaderImage = EnvAssist.Properties.Resources.logo_bak,
			};

			// Same as the BeiJing button, but with the ShanXi region.
			operation_ShanXi.ButtonClicked += (obj, e) =>
			{
				// 获取参数
				var webArgs = "web -v" + Program.GenerateWebParams(Definitions.Roles.RoleType.Full,
					RegionType.ShanXiVersion);

				// 重启
				Process.Start(Application.ExecutablePath, webArgs);
				// 关闭自身
				Environment.Exit(0);
			};
			operation_ShanXi.ButtonDialogResult = DialogResult.OK;

			// Both command buttons close with OK; the single standard button is relabelled 关闭.
			MsgBoxEx.ShowInternal(owner, "请选择环境检测工具版本", "提示", null,
				MessageBoxButtons.OK,
				MessageBoxIcon.Information, MessageBoxDefaultButton.Button1,
				new XmTaskDialogCommandButtonInfo[]
				{
					operation_BeiJing,
					operation_ShanXi
				},
				new System.Collections.Generic.Dictionary<DialogResult, string>
				{
					{
						DialogResult.OK, "关闭"
					}
				});
		}

		#region 启动锁定


		/// <summary>
		/// 检测文件是否被文件锁锁定
		/// </summary>
		public static bool IsFileLocked()
		{
			try
			{
				string fileName = GlobalContexts.APP_USER_DATA_DIR + "\\lock.file";
				// This FileStream overload shares the file for reading only, so the open fails
				// while another process has it open for writing. The byte lock also catches a lock
				// taken with Lock.
				using (var fs = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write))
				{
					// Mono 不在进程间检查共享模式，再加一个字节锁
					fs.Lock(0, 1);
					fs.Unlock(0, 1);
				}
				return false;
			}
			catch
			{
				// Any exception, not only a sharing violation, reports the file as locked.
				return true;
			}

		}

		/// <summary>
		/// Stays open for as long as the lock is held; closing it in UnlockFile releases both the
		/// handle and the byte lock.
		/// </summary>
		private static FileStream _lockFileStream;

		/// <summary>
		/// 锁定文件
		/// </summary>
		public static void LockFile()
		{
			try
			{
				//独占模式锁定文件
				_lockFileStream = new FileStream(GlobalContexts.APP_USER_DATA_DIR + "\\lock.file",
					FileMode.OpenOrCreate,
					FileAccess.Write);
				// Byte 0 stays locked while the stream is open, which makes IsFileLocked return
				// true in other processes.
				_lockFileStream.Lock(0, 1);
			}
			catch (Exception e)
			{
				// A failure is only written to the console; the caller gets no signal.
				Console.WriteLine("LockFile Error:" + e);
			}
		}

		/// <summary>
		/// 解锁文件
		/// </summary>
		public static void UnlockFile()
		{
			try
			{
				// Calling this again, or without a prior LockFile, does nothing.
				if (_lockFileStream != null)
				{
					_lockFileStream.Close();
					_lockFileStream = null;
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region 北京山西离线环境

		// 代理mapping文件
		public static readonly string AppMappingUrl = AppSettingsUtil.Instance.GetValue("appMappingUrl", "https://tools.example/client/tools-product/test/appMappings.json");

		/// <summary>
		/// 是否离线环境
		/// </summary>
		public static bool IsOfflineEnvironment = false;




		#endregion

	}
}
