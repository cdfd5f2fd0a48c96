/*
 * Builds a query string or form body of key=value pairs joined by '&'. Each value is URL-encoded
 * as it is added, with the encoding given to the constructor, UTF-8 by default. Pairs are kept in
 * a dictionary, so adding a key a second time throws ArgumentException, and ToString emits pairs
 * in the dictionary's enumeration order. Keys are never encoded.
 */
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace System.Net
{
    public class ParamBuilder
    {
        private Dictionary<string, string> _dic = new Dictionary<string, string>();
        private Encoding _encoding;
        public ParamBuilder() : this(Encoding.UTF8)
        { }
        public ParamBuilder(Encoding encoding) : this(encoding, null)
        { }

        public ParamBuilder(Encoding encoding, Dictionary<string, object> dic)
        {
            _encoding = encoding;
            Add(dic);
        }

        public ParamBuilder Add(string key, object value)
        {
            return Add(key, value, true);
        }

        public ParamBuilder Add(string key, object value, bool isUrlEncode)
        {
            // value.ToString() is called on every value, so a null value throws
            // NullReferenceException.
            string str = value.ToString();
            if (isUrlEncode)
            {
                str = UrlEncode(str, _encoding, true);
            }

            _dic.Add(key, str);
            return this;
        }

        public ParamBuilder Add(Dictionary<string, object> dic)
        {
            // A null dictionary adds nothing, which lets the two-argument constructor pass null.
            if (dic == null) return this;
            foreach (KeyValuePair<string, object> item in dic)
            {
                this.Add(item.Key, item.Value);
            }
            return this;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> item in _dic)
            {
                string key = item.Key;
                string val = item.Value;
                sb.Append(key + "=" + val + "&");
            }
            // Every pair is followed by '&', so the last character is cut off. With no pairs the
            // result is empty.
            if (sb.Length == 0)
                return string.Empty;
            return sb.ToString().Substring(0, sb.Length - 1);
        }

        /// <summary>
        /// Encodes one character at a time so only the escape sequences are upper-cased, for
        /// example "%e4" becomes "%E4", while characters that pass through unchanged keep their
        /// case. A space becomes "+", and a surrogate pair is encoded as one character.
        /// </summary>
        private string UrlEncode(string str, Encoding encoding, bool upper)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < str.Length; i++)
            {
                // The i++ inside Substring moves past the low surrogate, so the loop's own
                // increment lands on the next character.
                string c = char.IsSurrogatePair(str, i) ? str.Substring(i++, 2) : str[i].ToString();
                string s = HttpUtility.UrlEncode(c, encoding);
                // An unchanged result means the character needs no escaping: "a" stays "a", while
                // "é" in UTF-8 comes back as "%c3%a9" and is upper-cased to "%C3%A9".
                if (s != c)
                {
                    if (upper)
                    {
                        builder.Append(s.ToUpper());
                    }
                    else
                    {
                        builder.Append(s.ToLower());
                    }
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }
    }
}
