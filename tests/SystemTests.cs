using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace VALVITIX.Tests
{
    public class SystemTests
    {
        [Fact]
        public void SplitsOnEverySeparatorAndSkipsIncompletePairs()
        {
            // The separator is the whole string "ab", not its characters, so "1aab2" splits into
            // "1a" and "2".
            Assert.Equal(new[] { "1a", "2" }, "1aab2".Split("ab", StringSplitOptions.None));
            Assert.Equal(new[] { "a", "b" }, "a,b,,".Split(",", StringSplitOptions.RemoveEmptyEntries));
            // Pairs are split on ";" and then on "=". The empty piece after the last ";" yields no
            // key.
            Assert.Equal(new[] { "a", "b" }, "a=1;b=2;".Split(";", "=").Keys);
            // Missing delimiters give an empty string, not null.
            Assert.Equal("", "abc".Substring("[", "]"));
        }

        [Fact]
        public void ValidatorsMatchTheWholeText()
        {
            Assert.True("a.b@c.com".IsEmail());
            // Text around the address makes it fail, so the whole input must match.
            Assert.False("mail a.b@c.com now".IsEmail());
            Assert.True("http://h/a?b=1".IsUrl());
            Assert.False("see http://h/a".IsUrl());
            Assert.True("010-12345678".IsFixedTelephone());
            Assert.False("tel 010-123456789".IsFixedTelephone());
        }

        [Fact]
        public void CharactersOutsideTheBasicPlaneStayWhole()
        {
            // U+1F600 comes out as one entry, 128512, not as two surrogate halves.
            Assert.Equal("#97#128512", "a\U0001F600".ToUnicode());
            // The space becomes "+", and the emoji becomes its four UTF-8 bytes.
            Assert.Equal("q=a+b%F0%9F%98%80", new ParamBuilder().Add("q", "a b\U0001F600").ToString());
        }

        [Fact]
        public void ReadsAFieldThatFillsItsWidth()
        {
            var reader = new BinaryReader(new MemoryStream(Encoding.ASCII.GetBytes("abcd")));
            // No zero byte occurs within the 4 bytes; the whole width is the string.
            Assert.Equal("abcd", reader.ReadZeroEndStringFirst(4, Encoding.ASCII, false));
        }

        [Fact]
        public void ExchangeItemsSwapsTheirPlaces()
        {
            var lv = new ListView();
            lv.Items.AddRange(new[] { "a", "b", "c", "d" }.Select(s => new ListViewItem(s)).ToArray());
            // Swapping positions 1 and 3 in abcd gives adcb. MoveDown on "d" then gives acdb.
            lv.ExchangeItems(lv.Items[1], lv.Items[3]);
            Assert.Equal("adcb", string.Concat(lv.Items.Cast<ListViewItem>().Select(i => i.Text)));
            lv.Items[1].MoveDown();
            Assert.Equal("acdb", string.Concat(lv.Items.Cast<ListViewItem>().Select(i => i.Text)));
        }

        [Fact]
        public void FindsChildNodesInADefaultNamespace()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<r xmlns='urn:x'><a>1</a></r>");
            // The unprefixed name is found although the element is in the urn:x namespace.
            Assert.Equal("1", doc.DocumentElement.GetChildNodeValue("a", "none"));
            doc.DocumentElement.GetOrAddChildNode("a");
            // An existing child is returned, not duplicated.
            Assert.Equal(1, doc.DocumentElement.ChildNodes.Count);
        }

        [Fact]
        public void SubjectCnIsFoundBesideAQuotedValueWithAComma()
        {
            // Subject and issuer: O="Org, Inc", CN=Server
            var cert = new X509Certificate2(Convert.FromBase64String("MIIBnTCCAUOgAwIBAgIUZxLS/K55UZFhZNUGaX/ERYym2hEwCgYIKoZIzj0EAwIwJDEPMA0GA1UEAwwGU2VydmVyMREwDwYDVQQKDAhPcmcsIEluYzAeFw0yNjEyMTMxNjI3MDFaFw0zNjEyMTAxNjI3MDFaMCQxDzANBgNVBAMMBlNlcnZlcjERMA8GA1UECgwIT3JnLCBJbmMwWTATBgcqhkjOPQIBBggqhkjOPQMBBwNCAASM+BQuGoVA3jRaYlpr7h81UuTyrTAbB1U5dpST59cdSTR4R1Mc+YleypFxegbcgTsWntmUKfcFhDC5L/IEb/Q6o1MwUTAdBgNVHQ4EFgQUGr9moRvFz5rTLCnBP06BBJxrMsEwHwYDVR0jBBgwFoAUGr9moRvFz5rTLCnBP06BBJxrMsEwDwYDVR0TAQH/BAUwAwEB/zAKBggqhkjOPQQDAgNIADBFAiEAwhhg7mmSeStgcxSmdecvQY3pjsRX4thzGYY7qQF2Ju8CIBcZ0WV/dnT04SW3GyrawAOU39ittNiyujOoYejWr/Uu"));
            // Splitting the subject on every comma would cut "Org, Inc" apart.
            Assert.Equal("Server", cert.GetSubjectCN());
        }
    }
}
