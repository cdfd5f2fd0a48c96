extern alias envassist;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using envassist::VALVITIX.CommandParser;
using envassist::VALVITIX.EnvAssist;
using envassist::VALVITIX.EnvAssist.Commands;
using envassist::VALVITIX.EnvAssist.Definitions;
using envassist::VALVITIX.EnvAssist.Definitions.Conditions;
using envassist::VALVITIX.EnvAssist.Definitions.Contracts;
using envassist::VALVITIX.EnvAssist.Definitions.OperationOptions;
using envassist::VALVITIX.EnvAssist.Definitions.Regions;
using envassist::VALVITIX.EnvAssist.Definitions.Roles;
using envassist::VALVITIX.EnvAssist.Definitions.Solutions;
using envassist::VALVITIX.EnvAssist.Definitions.ValueTypes;
using envassist::VALVITIX.EnvAssist.Utils;
using Xunit;

namespace VALVITIX.Tests
{
    public class EnvAssistConfigTests
    {
        /// <summary>
        /// Package b comes after a in Packages but first in the role, so the role's order can be
        /// told from declaration order.
        /// </summary>
        const string Config = @"<Config><Packages>
  <Package id='a' name='A' quickCheck='true'>
    <InstallConditions matchMode='All'>
      <Condition type='ByFile' path='/x/a.exe' operation='Exists' />
      <Condition type='ByRegistry' path='HKEY_CURRENT_USER\Software\A' name='V' valueType='Version' operationOption='Range' operation='GreaterOrEquals,Less' value='1.0,2.0' />
    </InstallConditions>
    <VersionConditions>
      <Condition type='ByCode' path='T' name='M' para='x|||y' valueType='Number' operation='大于' value='3' />
    </VersionConditions>
    <Solutions><Solution type='Download' url='http://h/a.exe' md5=' AB '><UninstallActions><Uninstall appName='old' /></UninstallActions></Solution></Solutions>
  </Package>
  <Package id='b' name='B'><Solutions><Solution type='Visit' url='http://h/b' /></Solutions></Package>
</Packages><Regions>
  <Region id='shanxi' description='SX'><Role id='agency'><PackageRef>b</PackageRef><PackageRef>a</PackageRef></Role></Region>
</Regions></Config>";

        static ConfigInfo Read(string xml)
        {
            // ConfigStorage reads from a path; the temp file is deleted even when Read throws.
            var file = Path.GetTempFileName();
            File.WriteAllText(file, xml);
            try { return new ConfigStorage().Read(file); }
            finally { File.Delete(file); }
        }

        [Fact]
        public void ReadsPackagesConditionsSolutionsAndRegionRoles()
        {
            var conf = Read(Config);
            var a = conf.Packages[0];
            Assert.True(a.IsSupportQuickCheck);
            // Without quickCheck the flag is false.
            Assert.False(conf.Packages[1].IsSupportQuickCheck);
            Assert.Same(ConditionMatchMode.All, a.InstallConditions.MatchMode);
            // VersionConditions has no matchMode, and it reads as Any.
            Assert.Same(ConditionMatchMode.Any, a.VersionConditions.MatchMode);
            Assert.Equal("/x/a.exe", ((ByFileCondition)a.InstallConditions[0]).Path);
            var reg = (ByRegistryCondition)a.InstallConditions[1];
            Assert.Equal("V", reg.Name);
            Assert.Same(OperationOption.Range, reg.OperationOption);
            // For Range, operation and value hold comma-separated lists, split in order.
            Assert.Equal(new[] { OperationType.GreaterOrEquals, OperationType.Less }, reg.Operation);
            Assert.Equal(new object[] { "1.0", "2.0" }, reg.Value);
            Assert.IsType<VersionType>(reg.ValueType);
            var code = (ByCodeCondition)a.VersionConditions[0];
            Assert.Equal("x|||y", code.Para);
            // The Chinese name 大于 parses to Greater.
            Assert.Same(OperationType.Greater, code.Operation[0]);
            var download = (DownloadSolution)a.Solutions[0];
            // The md5 ' AB ' is read trimmed.
            Assert.Equal("AB", download.Md5);
            // No continue mode is given, and it reads as Auto.
            Assert.Same(ContinueMode.Auto, download.ContinueMode);
            Assert.Equal("old", download.UninstallActions[0].AppName);
            Assert.IsType<VisitSolution>(conf.Packages[1].Solutions[0]);
            var region = conf.Regions.Single();
            // Region id shanxi maps to ShanXiVersion.
            Assert.Same(RegionType.ShanXiVersion, region.Type);
            Assert.Equal("SX", region.Description);
            Assert.Same(RoleType.Agency, region.Roles[0].Type);
            // Packages follow PackageRef order, b then a, not the order in Packages.
            Assert.Equal(new[] { "b", "a" }, region.Roles[0].Packages.Select(p => p.Id));
        }

        [Fact]
        public void RejectsUnknownPackageRefAndInvalidTypes()
        {
            // Each replacement breaks one rule, and each must fail with its own message.
            Assert.Contains("未找到包id为：c", Assert.Throws<Exception>(() => Read(Config.Replace("<PackageRef>b<", "<PackageRef>c<"))).Message);
            Assert.Contains("无效解决方案类型", Assert.Throws<Exception>(() => Read(Config.Replace("type='Visit'", "type='Open'"))).Message);
            Assert.Contains("无效条件类型", Assert.Throws<Exception>(() => Read(Config.Replace("type='ByFile'", "type='ByWeb'"))).Message);
            Assert.Contains("matchMode值无效", Assert.Throws<Exception>(() => Read(Config.Replace("matchMode='All'", "matchMode='Some'"))).Message);
        }
    }

    public class EnvAssistValueTypeTests
    {
        static bool Fixed(IValueType t, object sys, string op, string expect) =>
            t.Compare(sys, OperationOption.Fixed, new object[] { expect }, new[] { AbstractEnumType.Parse<OperationType>(op) });

        [Fact]
        public void NumberComparesEveryOperation()
        {
            var t = new NumberType();
            // The int 2 equals "2.0", so numbers compare by value, not as text.
            Assert.True(Fixed(t, 2, "=", "2.0"));
            Assert.True(Fixed(t, "3", "!=", "2"));
            // The escaped form "&gt;" is accepted as an operation id.
            Assert.True(Fixed(t, "3", "&gt;", "2"));
            Assert.True(Fixed(t, "1", "小于", "2"));
            Assert.True(Fixed(t, "2", "GreaterOrEquals", "2"));
            Assert.False(Fixed(t, "3", "LessOrEquals", "2"));
            // Contains is not a number operation and throws.
            Assert.Throws<Exception>(() => Fixed(t, "3", "Contains", "2"));
        }

        [Fact]
        public void StringComparesEveryOperation()
        {
            var t = new StringType();
            // A null system value equals the empty string.
            Assert.True(Fixed(t, null, "Equals", ""));
            Assert.True(Fixed(t, "abc", "NotEquals", "ab"));
            Assert.True(Fixed(t, "abc", "包含", "bc"));
            // Contains is case-sensitive: "abc" does not contain "BC".
            Assert.False(Fixed(t, "abc", "Contains", "BC"));
            Assert.True(Fixed(t, "abc", "NotContains", "x"));
            // Ordering operations throw for strings.
            Assert.Throws<Exception>(() => Fixed(t, "abc", "Greater", "a"));
        }

        [Fact]
        public void VersionPadsPartsAndComparesEveryOperation()
        {
            var t = new VersionType();
            // Missing parts count as zero, so 1.2 equals 1.2.0.0.
            Assert.True(Fixed(t, "1.2", "Equals", "1.2.0.0"));
            // A fifth part does not stop 1.2.3.4.5 from equalling 1.2.3.4.
            Assert.True(Fixed(t, "1.2.3.4.5", "FileVersionEquals", "1.2.3.4"));
            // Parts compare as numbers: 10 is greater than 9, unlike text order.
            Assert.True(Fixed(t, "1.10", "Greater", "1.9"));
            Assert.True(Fixed(t, "2.0", "FileVersionGreater", "1.9.9"));
            Assert.True(Fixed(t, "2.0", "FileVersionGreaterOrEquals", "2"));
            Assert.True(Fixed(t, "1.0", "Less", "1.0.1"));
            Assert.True(Fixed(t, "1.0", "LessOrEquals", "1"));
            Assert.True(Fixed(t, "1.0", "NotEquals", "1.1"));
            // A missing or blank version matches nothing but NotEquals.
            Assert.False(Fixed(t, " ", "Equals", "1.0"));
            Assert.False(Fixed(t, null, "LessOrEquals", "1.0"));
            Assert.True(Fixed(t, null, "NotEquals", "1.0"));
        }

        [Fact]
        public void DateAcceptsTwoFormatsAndComparesEveryOperation()
        {
            var t = new DateType();
            // Single-digit fields are accepted without leading zeros.
            Assert.True(Fixed(t, "2020/1/5 8:3:9", "Equals", "2020/01/05 08:03:09"));
            Assert.True(Fixed(t, "2021/01/01 00:00:00", "Greater", "2020/12/31 23:59:59"));
            Assert.True(Fixed(t, "2020/01/01 00:00:00", "Less", "2020/01/01 00:00:01"));
            Assert.True(Fixed(t, "2020/01/01 00:00:00", "GreaterOrEquals", "2020/01/01 00:00:00"));
            Assert.True(Fixed(t, "2020/01/01 00:00:00", "LessOrEquals", "2020/01/01 00:00:00"));
            Assert.True(Fixed(t, "2020/01/01 00:00:00", "NotEquals", "2020/01/02 00:00:00"));
            // Dashed dates are rejected with this message.
            Assert.Contains("不支持的日期格式", Assert.Throws<Exception>(() => Fixed(t, "2020-01-01", "Equals", "2020/01/01 00:00:00")).Message);
        }

        [Fact]
        public void BooleanSupportsOnlyEqualsAndNotEquals()
        {
            var t = new BooleanType();
            // Boolean text compares case-insensitively.
            Assert.True(Fixed(t, "True", "Equals", "true"));
            Assert.True(Fixed(t, true, "NotEquals", "false"));
            // A null value counts as false.
            Assert.True(Fixed(t, null, "Equals", "false"));
            Assert.Throws<Exception>(() => Fixed(t, true, "Greater", "false"));
        }

        [Fact]
        public void RangeNeedsBothBoundsAndFixedUsesOnlyTheFirst()
        {
            var t = new VersionType();
            var ops = new[] { OperationType.GreaterOrEquals, OperationType.Less };
            var bounds = new object[] { "1.0", "2.0" };
            // Range needs both operations to hold: 1.5 >= 1.0 and 1.5 < 2.0.
            Assert.True(t.Compare("1.5", OperationOption.Range, bounds, ops));
            // Less makes the upper bound exclusive, so 2.0 fails.
            Assert.False(t.Compare("2.0", OperationOption.Range, bounds, ops));
            Assert.False(t.Compare("0.9", OperationOption.Range, bounds, ops));
            // Fixed uses only the first operation and value: 2.0 >= 1.0.
            Assert.True(t.Compare("2.0", OperationOption.Fixed, bounds, ops));
            // An option that is neither Fixed nor Range throws.
            Assert.Throws<Exception>(() => t.Compare("1.0", new OperationOption("Other", "其他"), bounds, ops));
        }
    }

    public class EnvAssistConditionTests
    {
        static ICondition File(string path, string op) =>
            new ByFileCondition { Path = path, Operation = new[] { AbstractEnumType.Parse<OperationType>(op) } };

        [Fact]
        public void AllNeedsEveryConditionAndAnyNeedsOne()
        {
            var exe = Assembly.GetExecutingAssembly().Location;
            var yes = File(exe, "Exists");
            var no = File(exe + ".none", "Exists");
            // This condition throws when evaluated; the groups below rely on that.
            var throws = File(exe, "Equals");
            ConditionCollection Group(ConditionMatchMode mode, params ICondition[] items)
            {
                var c = new ConditionCollection { MatchMode = mode };
                c.AddRange(items);
                return c;
            }
            // An All group with no conditions matches.
            Assert.True(Group(ConditionMatchMode.All).IsMatch());
            Assert.True(Group(ConditionMatchMode.All, yes, File(exe + ".none", "NotExists")).IsMatch());
            Assert.False(Group(ConditionMatchMode.All, yes, no).IsMatch());
            // A condition that throws counts as not matched.
            Assert.False(Group(ConditionMatchMode.All, yes, throws).IsMatch());
            // Under Any, a throwing condition is passed over until one matches.
            Assert.True(Group(ConditionMatchMode.Any, throws, no, yes).IsMatch());
            Assert.False(Group(ConditionMatchMode.Any, throws, no).IsMatch());
            // A null match mode throws instead of picking a default.
            Assert.Throws<Exception>(() => Group(null, yes).IsMatch());
        }

        [Fact]
        public void MissingKeysAndFilesAreNotMatchedInsteadOfThrowing()
        {
            ICondition Registry(string path, string op) => new ByRegistryCondition
            {
                Path = path, Name = "V", ValueType = new VersionType(), OperationOption = OperationOption.Fixed,
                Operation = new[] { AbstractEnumType.Parse<OperationType>(op) }, Value = new object[] { "1.0" }
            };
            // A fresh GUID in the name makes sure the key does not exist.
            var missingKey = @"HKEY_CURRENT_USER\Software\VALVITIXTest" + Guid.NewGuid().ToString("N");
            Assert.True(Registry(missingKey, "NotExists").IsMatch());
            Assert.False(Registry(missingKey, "Exists").IsMatch());

            ICondition FileVersion(string path) => new ByFileCondition
            {
                Path = path, ValueType = new VersionType(), OperationOption = OperationOption.Fixed,
                Operation = new[] { OperationType.FileVersionGreaterOrEquals }, Value = new object[] { "1.0" }
            };
            var text = Path.GetTempFileName(); // no version resource
            try
            {
                Assert.False(FileVersion(text + ".none").IsMatch());
                // A file without a version resource and a missing file both give false, not an
                // exception.
                Assert.False(FileVersion(text).IsMatch());
            }
            finally
            {
                System.IO.File.Delete(text);
            }
        }
    }

    public class EnvAssistStartupTests
    {
        [Fact]
        public void ParsesEnumTypesByAnyIdAndUnknownAsNull()
        {
            Assert.Same(RoleType.Bidder, AbstractEnumType.Parse<RoleType>("bidder"));
            // Parse accepts any id of a value, such as "<>" for NotEquals.
            Assert.Same(OperationType.NotEquals, AbstractEnumType.Parse<OperationType>("<>"));
            Assert.Same(RegionType.ShanXiVersion, AbstractEnumType.Parse(typeof(RegionType), "shanxi"));
            // Unknown or empty ids give null, not an exception.
            Assert.Null(AbstractEnumType.Parse<RegionType>("tianjin"));
            Assert.Null(AbstractEnumType.Parse<RegionType>(""));
            // Formatting a region gives its Chinese description.
            Assert.Equal("【北京CA版】", string.Format("【{0}】", RegionType.BeiJingVersion));
        }

        [Fact]
        public void WebParamsRoundTripThroughJsonAndAes()
        {
            // A fresh CryptographyAES decrypts it, so the result does not depend on the encrypting
            // instance.
            var json = new CryptographyAES().DecryptFromBase64(Program.GenerateWebParams(RoleType.Bidder, RegionType.BeiJingVersion));
            // The JSON holds ids such as bidder and beijing, not type names.
            Assert.Equal("{\"r\":\"bidder\",\"region\":\"beijing\"}", json);
            var arg = JsonConvert.DeserializeObject<StartupArgument>(json);
            Assert.Same(RoleType.Bidder, arg.Role);
            Assert.Same(RegionType.BeiJingVersion, arg.Region);
        }

        static StartupArgument WebArgs(params string[] args)
        {
            var command = new CommandBuilder().GetCommand(args);
            // Both members are private and found by name; renaming _value or ParseArgs fails only
            // at run time.
            var value = (string)typeof(CommandWeb).GetField("_value", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(command);
            return (StartupArgument)typeof(CommandWeb).GetMethod("ParseArgs", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { value });
        }

        [Fact]
        public void WebCommandTakesEncryptedAndOldArgumentForms()
        {
            var arg = WebArgs("web", "-v=" + Program.GenerateWebParams(RoleType.Pro, RegionType.ShanXiVersion));
            Assert.Same(RoleType.Pro, arg.Role);
            Assert.Same(RegionType.ShanXiVersion, arg.Region);
            // The command name matches case-insensitively, --value works like -v, and an
            // unencrypted query string is read too.
            arg = WebArgs("WEB", "--value=r=agency&region=shanxi");
            Assert.Same(RoleType.Agency, arg.Role);
            Assert.Same(RegionType.ShanXiVersion, arg.Region);
            // Without r the role is null.
            Assert.Null(WebArgs("web", "-v=region=beijing").Role);
        }

        [Fact]
        public void UpdateAddressKeepsTheEqualsSignsOfItsQuery()
        {
            var selectUrl = typeof(UpgradHelper).GetMethod("SelectUrl", BindingFlags.NonPublic | BindingFlags.Static);
            // Only the first = of a pair splits it, so the url's own "x=1" survives; url may come
            // first or last.
            Assert.Equal("http://h/a.xml?x=1", selectUrl.Invoke(null, new object[] { "web -v=r=bidder&url=http://h/a.xml?x=1" }));
            Assert.Equal("http://h/b", selectUrl.Invoke(null, new object[] { "web -v=url=http://h/b&r=bidder" }));
        }

        [Fact]
        public void UnknownOrEmptyCommandGoesToTheHandler()
        {
            string seen = null;
            var builder = new CommandBuilder().SetUnknownCommandHandler(a => seen = a);
            Assert.IsType<CommandProtocol>(builder.GetCommand(new[] { "protocol", "-v=x" }));
            Assert.Null(seen);
            // An unknown command runs as -1 and hands the handler its arguments joined by spaces.
            Assert.Equal(-1, builder.GetCommand(new[] { "help", "-v=x" }).Execute());
            Assert.Equal("help -v=x", seen);
            // An empty command also goes to the handler.
            builder.GetCommand(new[] { "" });
            Assert.Equal("", seen);
        }

        [Fact]
        public void ReadsTheBytesOfACopyDataMessage()
        {
            var data = Encoding.UTF8.GetBytes("recheck");
            var buffer = Marshal.AllocHGlobal(data.Length);
            var cds = new UserCopyDataUtil.COPYDATASTRUCT { cbData = data.Length, lpData = buffer };
            var lParam = Marshal.AllocHGlobal(Marshal.SizeOf(cds));
            try
            {
                Marshal.Copy(data, 0, buffer, data.Length);
                Marshal.StructureToPtr(cds, lParam, false);
                // 0x004A is WM_COPYDATA; lParam points at the copy of the structure.
                var m = Message.Create(IntPtr.Zero, 0x004A, IntPtr.Zero, lParam);
                Assert.True(UserCopyDataUtil.IsCopyDataMessage(m));
                Assert.Equal(data, UserCopyDataUtil.ReceivCopyData(ref m));
                // Any other message id is not copy data, and no bytes are read.
                var other = Message.Create(IntPtr.Zero, 0x000C, IntPtr.Zero, lParam);
                Assert.False(UserCopyDataUtil.IsCopyDataMessage(other));
                Assert.Null(UserCopyDataUtil.ReceivCopyData(ref other));
            }
            finally
            {
                // Both blocks come from AllocHGlobal and must be freed; the structure only points
                // at the buffer.
                Marshal.FreeHGlobal(lParam);
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
