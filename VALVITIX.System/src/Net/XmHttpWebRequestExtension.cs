/*
 * Extension methods on HttpWebRequest that set the method, user agent, content type, cookie and
 * client certificates, and write a request body. Every SetBody overload ends in the byte-array
 * one, which sets ContentLength and writes to the request stream. Parameter bodies are first
 * turned by ParamBuilder into an '&'-joined, URL-encoded string and then encoded with the body
 * encoding. Because the request stream is opened there, HttpWebRequest throws
 * InvalidOperationException for header changes made after SetBody.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace System.Net
{
    public static class XmHttpWebRequestExtension
    {
        public static HttpWebResponse GetResponseAsHttp(this HttpWebRequest req)
        {
            // The as cast yields null instead of throwing if the response is of another type.
            return req.GetResponse() as HttpWebResponse;
        }
        public static void SetMethod(this HttpWebRequest req, string method)
        {
            // The name is upper-cased, so "post" becomes "POST".
            req.Method = method.ToUpper();
        }

        public static void SetExpect100Continue(this HttpWebRequest req, bool value)
        {
            // The setting lives on the ServicePoint, which requests to the same host can share, so
            // it may affect those requests too.
            req.ServicePoint.Expect100Continue = value;
        }

        public static void SetCookie(this HttpWebRequest req, string cookie)
        {
            // A null or empty cookie string adds no header.
            if (!string.IsNullOrEmpty(cookie))
            {
                req.Headers.Add("Cookie", cookie);
            }
        }

        public static void AddClientCertificates(this HttpWebRequest req, string certFilePath)
        {
            req.AddClientCertificates(certFilePath, null);
        }
        private static void AddClientCertificates(this HttpWebRequest req, string certFilePath, string certPwd)
        {
            X509Certificate2 cert = new X509Certificate2(certFilePath);
            req.AddClientCertificates(cert);
        }
        public static void AddClientCertificates(this HttpWebRequest req, X509Certificate2Collection certCollection)
        {
            foreach (X509Certificate2 cert in certCollection)
            {
                req.AddClientCertificates(cert);
            }
        }
        public static void AddClientCertificates(this HttpWebRequest req, X509Certificate cert)
        {
            req.ClientCertificates.Add(cert);
        }


        /// <summary>
        /// Request Params As Body
        /// </summary>
        public static void SetBody(this HttpWebRequest req, Dictionary<string, object> bodyParams, Encoding bodyEncoding)
        {
            // The body comes from a new ParamBuilder that URL-encodes values with bodyEncoding,
            // and the resulting text is then encoded with that same encoding.
            string body = BuildeParams(bodyParams, bodyEncoding);
            req.SetBody(body, bodyEncoding);
        }
        public static void SetBody(this HttpWebRequest req, ParamBuilder bodyParams, Encoding bodyEncoding)
        {
            string body = bodyParams.ToString();
            req.SetBody(body, bodyEncoding);
        }
        /// <summary>
        /// A null dictionary makes the foreach throw NullReferenceException, unlike
        /// ParamBuilder.Add(Dictionary), which ignores null.
        /// </summary>
        private static string BuildeParams(Dictionary<string, object> paras, Encoding urlEncoding)
        {
            ParamBuilder builder = new ParamBuilder(urlEncoding);
            foreach (KeyValuePair<string, object> item in paras)
            {
                builder.Add(item.Key, item.Value);
            }
            return builder.ToString();
        }


        /// <summary>
        /// Request String As Body
        /// </summary>
        public static void SetBody(this HttpWebRequest req, string bodyString, Encoding bodyEncoding)
        {
            byte[] bs = bodyEncoding.GetBytes(bodyString);
            req.SetBody(bs);
        }

        public static void SetEmptyBody(this HttpWebRequest req)
        {
            // Writes zero bytes, so ContentLength is 0 and the request stream is still opened and
            // closed.
            req.SetBody(new byte[0]);
        }

        public static void SetBody(this HttpWebRequest req, byte[] bodyBytes)
        {
            // ContentLength must be set before GetRequestStream. The using block closes the
            // stream, which completes the body.
            req.ContentLength = bodyBytes.Length;
            using (Stream sw = req.GetRequestStream())
            {
                sw.Write(bodyBytes, 0, bodyBytes.Length);
            }
        }

        public static void SetUserAgentAsOkHttp(this HttpWebRequest req, string okHttpVersion)
        {
            req.UserAgent = "okhttp/" + okHttpVersion;
        }
        public static void SetUserAgentAsOkHttp(this HttpWebRequest req)
        {
            // Uses 3.5.0 as the version, giving "okhttp/3.5.0".
            req.SetUserAgentAsOkHttp("3.5.0");
        }
        public static void SetUserAgentAsPCWeChat(this HttpWebRequest req)
        {
            req.UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/39.0.2171.95 Safari/537.36 MicroMessenger/6.5.2.501 NetType/WIFI WindowsWechat QBCore/3.43.691.400 QQBrowser/9.0.2524.400"; //模拟PC端微信
        }
        public static void SetUserAgentAsMobileWeChat(this HttpWebRequest req)
        {
            req.UserAgent = "MicroMessenger Client"; //模拟手机端微信
        }

        public static void SetContentType(this HttpWebRequest req, ContentTypes contentType)
        {
            // Appends the default charset, giving for example "application/x-www-form-urlencoded;
            // charset=utf-8".
            req.SetContentType(contentType, "utf-8");
        }
        public static void SetContentType(this HttpWebRequest req, ContentTypes contentType, string charset)
        {
            req.ContentType = contentType.ToString();

            // A null or empty charset leaves only the media type.
            if (!string.IsNullOrEmpty(charset))
            {
                req.ContentType = req.ContentType + "; charset=" + charset;
            }
        }
    }
}
