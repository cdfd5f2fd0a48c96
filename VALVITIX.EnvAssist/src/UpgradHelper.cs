/*
 * Starts the auto-update check and picks which update config to use. If the command line carries a
 * url= value, configPath is tried on that URL's host and used when a HEAD request answers 200 OK
 * within three seconds. Otherwise the online config URL passed in is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace VALVITIX.EnvAssist
{
	public class UpgradHelper
	{

		public static void AutoUpdate(string[] args, string AutoUpdateConfig, string configPath)
		{
			// Forces exactly one leading slash; e.g. "client/x.xml" and "//client/x.xml" both
			// become "/client/x.xml".
			configPath = "/" + configPath.TrimStart('/');
			// 如果启用了离线模式
			var argsTxt = String.Join(" ", args);
			var url = SelectUrl(argsTxt);
			if (string.IsNullOrEmpty(url))
			{
				TDLib.SimpleUpdate.Updater.Instance.BeginCheckUpdate(AutoUpdateConfig);
				return;
			}
			// 尝试使用离线验证
			var offlineConfigPath = OfflineCkeck(url, configPath);
			if (offlineConfigPath != null)
			{
				TDLib.SimpleUpdate.Updater.Instance.BeginCheckUpdate(offlineConfigPath);
				return;
			}
			// 线上
			TDLib.SimpleUpdate.Updater.Instance.BeginCheckUpdate(AutoUpdateConfig);
		}

		private static string SelectUrl(string args)
		{
			List<string> list = args.Split('&').ToList();
			for (int i = 0; i < list.Count; i++)
			{
				if (string.IsNullOrWhiteSpace(list[i]))
					continue;
				var s = list[i].Split('=');
				for (int j = 0; j < s.Length - 1; j++)
				{
					if (s[j].ToUpper().Equals("URL"))
					{
						return string.Join("=", s, j + 1, s.Length - j - 1);
					}
				}
			}
			return null;
		}

		private static string OfflineCkeck(string url, string configPath)
		{
			Uri uri = new Uri(url);
			url = uri.Scheme + "://" + uri.Authority + configPath;
			return IsUrlReachable(url, 3000) ? url : null;
		}

		/// 指定url能否访问
		private static bool IsUrlReachable(string url, int timeout)
		{
			System.Net.HttpWebRequest httpRequest = null;
			try
			{
				httpRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.CreateDefault(new Uri(url));
				httpRequest.Method = "HEAD";
				httpRequest.Timeout = timeout;

				System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)httpRequest.GetResponse();
				// GetResponse throws on error statuses, and the catch turns that into false; a
				// success other than 200, such as 204, also gives false.
				return response.StatusCode == System.Net.HttpStatusCode.OK;
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				if (httpRequest != null)
				{
					httpRequest.Abort();
					httpRequest = null;
				}
			}
		}
	}
}
