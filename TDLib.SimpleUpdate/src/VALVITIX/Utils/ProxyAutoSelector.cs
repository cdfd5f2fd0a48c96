/*
 * Finds a working network route for a URL. It first tries the system default proxy and then no
 * proxy, stopping at the first try that returns data within five seconds. Each try builds a GET
 * request in WebTester, which runs the blocking GetResponse on a background thread through
 * HttpWebRequestFetch and waits on an event for at most the timeout. The result is left in
 * process-wide settings: once the no-proxy try has run, WebRequest.DefaultWebProxy stays null for
 * later requests.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Threading;
using System.Net.NetworkInformation;

namespace VALVITIX.Utils
{
    class ProxyAutoSelector
    {
        private ProxyAutoSelector()
        {
            // Raises the per-host connection limit for the whole process, once, when the shared
            // Instance is built.
            System.Net.ServicePointManager.DefaultConnectionLimit = 50;
        }
        public bool AutoSelect(string url)
        {
            // Replaces the process-wide certificate callback, so HTTPS connections are accepted
            // only when there are no SSL policy errors.
            ServicePointManager.ServerCertificateValidationCallback = (object obj, X509Certificate x509, X509Chain chain, SslPolicyErrors errors) => errors == SslPolicyErrors.None;
            // Order matters: TryNoProxy clears the default proxy, so running it first would leave
            // no proxy for TrySystemProxy to test.
            var funcs = new List<Func<string, bool>>
            {
                TrySystemProxy,
                TryNoProxy
            };
            foreach (var func in funcs)
            {
                if (func(url))
                {
                    return true;
                }
            }
            return false;
        }

        private bool TrySystemProxy(string url)
        {
            try
            {
                WebTester t = new WebTester();
                t.TestConnection(url);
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
                WebRequest.DefaultWebProxy = null;
                WebTester t = new WebTester();
                t.TestConnection(url);
                Console.WriteLine("TryNoProxy:true");
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("TryNoProxy error:" + ex.Message);
                return false;
            }
        }
        public static readonly ProxyAutoSelector Instance = new ProxyAutoSelector();
        private class WebTester
        {
            public void TestConnection(string url)
            {
                // timeout is in seconds. A null response with no recorded error is thrown as a
                // TimeoutException naming this value.
                int timeout = 5;

                //测试网页可连接测试
                var request = WebRequest.Create(url) as HttpWebRequest;
                request.Method = "GET";

                var fetch = new HttpWebRequestFetch(request);
                var response = fetch.GetResponse(timeout);

                if (response == null)
                {
                    // An exception caught on the worker thread is rethrown here, so the calling
                    // try method logs its message and returns false.
                    if (fetch.Error != null) throw fetch.Error;
                    throw new System.TimeoutException(timeout.ToString() + "秒");
                }
                var rs = response.GetResponseStream();
                // The loop body runs once: a read of up to 30 bytes that returns nothing counts as
                // failure, and any data counts as success.
                do
                {
                    byte[] buf = new byte[30];
                    int c = rs.Read(buf, 0, buf.Length);
                    if (c == 0) throw new Exception("no data");
                    break;
                }
                while (true);
                rs.Close();
            }
            /// <summary>
            /// 用于解决HttpWebResponse无超时而强制封装超时
            /// </summary>
            private class HttpWebRequestFetch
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
                    // The event is set only after a response arrives. If GetResponse throws, Error
                    // is recorded and the wait runs its full length before null is returned.
                    ManualResetEvent mre = new ManualResetEvent(true);
                    mre.Reset();
                    Thread t = new Thread(new ThreadStart(() =>
                    {
                        try
                        {
                            _resp = _req.GetResponse() as HttpWebResponse;
                            mre.Set();
                        }
                        catch (ThreadAbortException) { }
                        catch (System.Exception ex)
                        {
                            Error = ex;
                        }
                    }));
                    t.IsBackground = true;
                    t.Start();

                    // WaitOne takes milliseconds, so 5 seconds becomes 5000. After a timeout the
                    // worker may still be running, but as a background thread it does not keep the
                    // process alive.
                    mre.WaitOne(maxSeconds * 1000);
                    return _resp;
                }
            }
        }
    }
}
