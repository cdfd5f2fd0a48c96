/*
 * Finds a network route to a URL at startup. It tries the system proxy first, then tries again
 * with the process-wide default proxy cleared, and reports whether either attempt could fetch the
 * URL. Each attempt downloads the URL as text within five seconds; the request runs on a
 * background thread while the caller waits on an event. The chosen route lasts for the whole
 * process because it is set through global ServicePointManager and WebRequest settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace VALVITIX.EnvAssist
{
	internal class ProxyAutoSelector
	{
		public static readonly ProxyAutoSelector Instance = new ProxyAutoSelector();

		private ProxyAutoSelector()
		{
			// 单次连接默认为2该值。很容易造成条件竞争使得无法连续请求，http请求120秒超时
			ServicePointManager.DefaultConnectionLimit = 50;
		}

		public bool AutoSelect(string url)
		{
			// Server certificates are accepted only when there are no SSL policy errors; Program
			// sets the same callback again later.
			ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback((obj, x509, chain, errors) => errors == System.Net.Security.SslPolicyErrors.None);

			var funcs = new List<Func<string, bool>>();
			funcs.Add(TrySystemProxy);
			funcs.Add(TryNoProxy);
			// Stops at the first route that works; false means both attempts failed.
			foreach (var f in funcs)
			{
				if (f.Invoke(url))
					return true;
			}
			return false;
		}

		private bool TrySystemProxy(string url)
		{
			try
			{
				var webClientEx = new WebClientEx();
				webClientEx.DownloadString(url);
				Console.WriteLine("TrySystemProxy:true");
				return true;
			}
			catch (Exception ex)
			{
				Console.WriteLine("TrySystemProxy error:" + ex.Message);
				return false;
			}
		}

		private bool TryNoProxy(string url)
		{
			try
			{
				// Clearing the default proxy affects every later WebRequest in the process, and
				// the proxy stays cleared even if this attempt fails.
				WebRequest.DefaultWebProxy = null;
				var webClientEx = new WebClientEx();
				webClientEx.DownloadString(url);
				Console.WriteLine("TrySystemProxy:true");
				return true;
			}
			catch (Exception ex)
			{
				Console.WriteLine("TryNoProxy error:" + ex.Message);
				return false;
			}
		}
		class WebClientEx
		{
			public string DownloadString(string url)
			{
				int maxSeconds = 5;
				var req = WebRequest.Create(url) as HttpWebRequest;
				req.Method = "GET";
				var hwrf = new HttpWebRequestFetch(req);
				var resp = hwrf.GetResponse(maxSeconds);
				if (resp == null)
				{
					// A null response means either the request threw, which is rethrown here, or
					// five seconds passed with no answer.
					if(hwrf.Error!=null)
						throw hwrf.Error;
					throw new TimeoutException($"{maxSeconds}秒");
				}
				var stream = resp.GetResponseStream();
				StreamReader sr = new StreamReader(stream);
				var s = sr.ReadToEnd();
				sr.Close();
				stream.Close();
				return s;
			}

			class HttpWebRequestFetch
			{
				HttpWebRequest _req;
				HttpWebResponse _resp;

				public Exception Error { get; private set; }

				public HttpWebRequestFetch(HttpWebRequest req)
				{
					_req = req;
				}

				public HttpWebResponse GetResponse(int maxSeconds)
				{
					// Created signalled and then reset, so WaitOne waits until the worker sets it
					// after a response, or until the timeout.
					ManualResetEvent mre = new ManualResetEvent(true);
					mre.Reset();
					Thread th = new Thread(() =>
					{
						try
						{
							_resp = _req.GetResponse() as HttpWebResponse;
							mre.Set();
						}
						catch (ThreadAbortException)
						{
						}
						catch (Exception ex)
						{
							// On an exception the event is not set, so the caller waits the full
							// timeout before it reads Error.
							this.Error = ex;
						}
					});
					th.IsBackground = true;
					th.Start();
					mre.WaitOne(maxSeconds * 1000);
					return _resp;
				}
			}
		}
	}
}
