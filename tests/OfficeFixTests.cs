using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CSharp;
using VALVITIX.Office.Fix.Core;
using VALVITIX.Utils;
using Xunit;

namespace VALVITIX.Tests
{
    /// <summary>
    /// xUnit makes a new instance for every test and disposes it afterwards, so each test gets its
    /// own folder and it is deleted.
    /// </summary>
    public class OfficeFixTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public void Dispose()
        {
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Compiles a small program into _dir\relPath.
        /// </summary>
        string MakeExe(string relPath, string source)
        {
            var exe = Path.Combine(_dir, relPath);
            Directory.CreateDirectory(Path.GetDirectoryName(exe));
            // AssemblyFileVersion becomes the file version that GetOfficeVersion reads.
            var result = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { GenerateExecutable = true, OutputAssembly = exe }, source);
            Assert.False(result.Errors.HasErrors);
            return exe;
        }

        string MakeWord(string fileVersion)
        {
            // One folder per version, so several WINWORD.EXE files can coexist in one test.
            return MakeExe(fileVersion + "/WINWORD.EXE", "[assembly: System.Reflection.AssemblyFileVersion(\"" + fileVersion + "\")] class W { static void Main() { } }");
        }

        [Fact]
        public void OfficeVersionComesFromWordFileVersionMajor()
        {
            var finder = new MSOfficeFinder();
            // The major version decides the year: 15 gives 2013, 16 gives 2016, 11 gives 2003. 9
            // is not mapped and gives null.
            Assert.Equal("2013", finder.GetOfficeVersion(MakeWord("15.0.4833.1000")));
            Assert.Equal("2016", finder.GetOfficeVersion(MakeWord("16.0.1.0")));
            Assert.Equal("2003", finder.GetOfficeVersion(MakeWord("11.0.0.0")));
            Assert.Null(finder.GetOfficeVersion(MakeWord("9.0.0.0")));
            Assert.Equal("8.6", finder.MSOfficeParas["2013"]["%wordVersion%"]);
        }

        [Fact]
        public void CombinedRegFileHasOneHeaderAndInputsAreRemoved()
        {
            Directory.CreateDirectory(_dir);
            var inputs = new List<string> { Path.Combine(_dir, "a.reg"), Path.Combine(_dir, "b.reg") };
            File.WriteAllText(inputs[0], "Windows Registry Editor Version 5.00\n[HKEY_CURRENT_USER\\A]\n");
            File.WriteAllText(inputs[1], "Windows Registry Editor Version 5.00\n[HKEY_CURRENT_USER\\B]\n");
            // A private method, so this lookup breaks if it is renamed.
            var combine = typeof(AbstractOfficeFixer).GetMethod("CombineRegFiles", BindingFlags.NonPublic | BindingFlags.Instance);
            var text = File.ReadAllText((string)combine.Invoke(new MSOfficeFixer(), new object[] { inputs }));
            // Splitting on the header leaves exactly one piece after it only if the header occurs
            // once.
            Assert.Single(text.Split(new[] { "Windows Registry Editor Version 5.00" }, StringSplitOptions.None).Skip(1));
            Assert.StartsWith("Windows Registry Editor Version 5.00", text);
            Assert.True(text.IndexOf("[HKEY_CURRENT_USER\\A]") < text.IndexOf("[HKEY_CURRENT_USER\\B]"));
            // The input files are deleted once combined.
            Assert.False(inputs.Any(File.Exists));
        }

        [Fact]
        public void OfficeComInterfacesAreOnlyInterfacesWithBracedGuids()
        {
            var list = new MSOfficeLib().GetAllOfficeComInterface();
            Assert.NotEmpty(list);
            Assert.All(list, t => Assert.True(t.IsInterface && t.GUID.StartsWith("{") && t.GUID.EndsWith("}")));
            Assert.Contains(list, t => t.Name == "Application" && t.GUID == "{00020970-0000-0000-C000-000000000046}");
            // Class types are left out even when they share a name stem with an interface.
            Assert.DoesNotContain(list, t => t.Name == "ApplicationClass");
        }

        [Fact]
        public void FindPicReturnsEveryMatchWithinTolerance()
        {
            using (var src = new Bitmap(60, 40))
            using (var find = new Bitmap(4, 3))
            using (var g = Graphics.FromImage(src))
            using (var gf = Graphics.FromImage(find))
            {
                g.Clear(Color.White);
                gf.Clear(Color.FromArgb(200, 0, 0));
                g.FillRectangle(new SolidBrush(Color.FromArgb(200, 0, 0)), 5, 7, 4, 3);
                // Red and green each differ by 10. That is inside tolerance 10 but not 0, so the
                // limit is inclusive.
                g.FillRectangle(new SolidBrush(Color.FromArgb(210, 10, 0)), 40, 20, 4, 3);
                Assert.Equal(new[] { new Point(5, 7), new Point(40, 20) }, FindPicUtil.FindPic(0, 0, 60, 40, src, find, 10));
                Assert.Equal(new[] { new Point(5, 7) }, FindPicUtil.FindPic(0, 0, 60, 40, src, find, 0));
                // The only exact match, at x=5, lies left of x=20.
                Assert.Empty(FindPicUtil.FindPic(20, 0, 40, 40, src, find, 0));
            }
        }

        [Fact]
        public void FixersReportAMissingInstall()
        {
            // Passes only on a machine where neither Office nor WPS is detected.
            var office = Assert.Throws<OfficeNotInstalledException>(() => new MSOfficeFixer().Fix());
            Assert.Equal("未检测到office，请安装2007或者以上版本的office", office.Message);
            var wps = Assert.Throws<WpsNotInstalledException>(() => new WPSFixer().Fix());
            Assert.Equal("请先安装WPS，再使用该工具修复！", wps.Message);
        }
    }
}
