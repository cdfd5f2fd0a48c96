using System;
using VALVITIX.HttpProtocol;
using Xunit;

namespace VALVITIX.Tests
{
    public class ProtocolParserTests
    {
        [Fact]
        public void ParsesAppCodeAndArguments()
        {
            string code, args;
            ValvitixProtocolParser.ParseAppCodeAndAppArgs("valvitix://ea&amp;&amp;&amp;r=1/", out code, out args);
            Assert.Equal("EA", code);
            Assert.Equal("r=1", args);
        }
    }
}
