/*
 * Static factory for HttpWebRequest. The GET and POST builders set the method, a desktop browser
 * user agent and a 30-second timeout, and POST also sets a form-urlencoded content type with
 * charset utf-8. The GET overloads narrow down step by step: a parameter dictionary becomes a
 * ParamBuilder, which becomes a query string appended after '?'. Passing useCertificate registers
 * a process-wide certificate validation callback through ServicePointManager, and
 * SetSecurityProtocol changes the process-wide protocol setting.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace System.Net
{
    public static class HttpBuilder
    {
        #region HttpWebRequest Builder

        // As Get
        public readonly static string DefaultUserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/55.0.2883.87 Safari/537.36";
        public static HttpWebRequest CreateGetRequest(string url)
        {
            // The cast picks the dictionary overload for the null argument, which would otherwise
            // be ambiguous with the ParamBuilder overload.
            return CreateGetRequest(url, (Dictionary<string, object>)null, false);
        }
        public static HttpWebRequest CreateGetRequest(string url, Dictionary<string, object> paras, bool useCertificate)
        {
            ParamBuilder builder = null;
            if (paras != null)
            {
                // ParamBuilder URL-encodes the values as UTF-8.
                builder = new ParamBuilder(Encoding.UTF8, paras);
            }

            return CreateGetRequest(url, builder, useCertificate);
        }
        public static HttpWebRequest CreateGetRequest(string url, ParamBuilder builder, bool useCertificate)
        {
            // build url with query string
            if (builder != null)
            {
                // The query is joined with '?', so a url that already has a query string would get
                // a second '?'.
                url = url + "?" + builder.ToString();
            }

            return CreateGetRequest(url, useCertificate);
        }
        public static HttpWebRequest CreateGetRequest(string url, bool useCertificate)
        {
            HttpWebRequest req = CreateRequest(url, useCertificate);

            req.SetMethod("get");
            req.UserAgent = DefaultUserAgent;
            // Timeout is in milliseconds, so 30000 is 30 seconds.
            req.Timeout = 30000;  //指定超时时间
            return req;
        }


        // As Post
        public static HttpWebRequest CreatePostRequest(string url)
        {
            return CreatePostRequest(url, false);
        }
        public static HttpWebRequest CreatePostRequest(string url, bool useCertificate)
        {
            HttpWebRequest req = CreateRequest(url, useCertificate);

            req.SetMethod("post");
            req.UserAgent = DefaultUserAgent;
            req.Timeout = 30000;  //指定超时时间
            req.SetContentType(ContentTypes.application_x_w3_form_urlencoded);
            return req;
        }

        private static HttpWebRequest CreateRequest(string url, bool useCertificate)
        {
            if (useCertificate)
            {
                // The callback is registered on ServicePointManager, so it stays in force for all
                // later requests in the process, not only this one.
                IgnoreCertificate();
            }

            return WebRequest.Create(url) as HttpWebRequest;
        }

        #endregion



        #region Handle Certificate

        private static void IgnoreCertificate()
        {
            // A callback that is already registered, from here or elsewhere, is left in place, so
            // this only sets it the first time.
            if (ServicePointManager.ServerCertificateValidationCallback != null)
                return;

            ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
        }
        private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            // A certificate is accepted only when the system found no policy errors.
            return errors == SslPolicyErrors.None; //按系统默认校验结果
        }

        #endregion

        #region Other

        public static void SetSecurityProtocol(SecurityProtocolTypeEx type)
        {
            // The value is cast straight to SecurityProtocolType, so its members must carry the
            // framework's flag values.
            ServicePointManager.SecurityProtocol = (SecurityProtocolType)type;
        }

        #endregion

    }

    /// <summary>
    /// Closed set of content type strings. The private constructor means only the static instances
    /// exist, and ToString gives the header value.
    /// </summary>
    public class ContentTypes
    {
        private string _type = null;
        private ContentTypes(string type)
        {
            _type = type;
        }
        public override string ToString()
        {
            return _type;
        }

        public readonly static ContentTypes application_x_w3_form_urlencoded = new ContentTypes("application/x-www-form-urlencoded");
        public readonly static ContentTypes multipart_form_data = new ContentTypes("multipart/form-data");
    }
}
