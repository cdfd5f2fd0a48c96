/*
 * Reads the common name from a certificate's subject or issuer distinguished name. Both public
 * methods pass the name string to GetCertParas, which turns it into attribute-to-value pairs, then
 * return the value stored under "CN", or null. Parsing is purely textual, so quote characters stay
 * in the values.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace System.Security.Cryptography.X509Certificates
{
    /// <summary>
    /// X509Certificate2扩展方法
    /// </summary>
    public static class XmX509Certificate2Extension
    {
        /// <summary>
        /// 获取证书使用者的CN
        /// </summary>
        /// <param name="cert">证书</param>
        /// <returns></returns>
        public static string GetSubjectCN(this X509Certificate2 cert)
        {
            string subject = cert.Subject;
            Dictionary<string, string> paras = GetCertParas(subject);
            foreach (KeyValuePair<string, string> kp in paras)
            {
                // The match is exact and case-sensitive, so only an attribute written as "CN"
                // counts. With no match, the method returns null.
                if (kp.Key == "CN") return kp.Value;
            }
            return null;
        }

        /// <summary>
        /// 获取证书颁发者的CN
        /// </summary>
        /// <param name="cert">证书</param>
        /// <returns></returns>
        public static string GetIssuerCN(this X509Certificate2 cert)
        {
            string issuer = cert.Issuer;
            Dictionary<string, string> paras = GetCertParas(issuer);
            foreach (KeyValuePair<string, string> kp in paras)
            {
                if (kp.Key == "CN") return kp.Value;
            }
            return null;
        }

        /// <summary>
        /// 拆分证书名称为键值对
        /// </summary>
        /// <param name="str">证书名称</param>
        /// <returns></returns>
        private static Dictionary<string, string> GetCertParas(string str)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Splits on the commas outside quotes, so a quoted value keeps its commas.
            string[] group = Regex.Split(str, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");
            for (int i = 0; i < group.Length; i++)
            {
                // Trim removes the space after each comma; for example, "CN=Test, O=Org" gives
                // "CN=Test" and "O=Org".
                string item = group[i].Trim();
                string[] kv = item.Split(new char[] { '=' });
                string key = kv[0];
                string value = kv[1];
                // Only the first value of a repeated key is kept.
                if (dic.ContainsKey(key)) continue;
                dic.Add(key, value);
            }
            return dic;
        }
    }
}
