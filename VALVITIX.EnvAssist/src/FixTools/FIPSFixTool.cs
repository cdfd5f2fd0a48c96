/*
 * Repair tool for the FIPS algorithm policy. Check passes when an MD5 computation succeeds. Fix
 * writes an embedded .reg resource to a temporary file in GB2312 encoding and imports it through
 * RunRegFile.
 */
using System;
using System.Text;
using VALVITIX.Utils;
using System.IO;

namespace VALVITIX.EnvAssist.FixTools
{
    class FIPSFixTool : AbstractFixTool
    {
        public override string Name
        {
            get { return "FIPS设置"; }
        }

        public override bool Check()
        {
            try
            {
                Md5Util.Calc("aaa", true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override void Fix()
        {
            Encoding encoding = Encoding.GetEncoding("gb2312");
            String content = ResUtil.GetResAsText("FipsAlgorithmPolicy.reg", encoding);
            
            String regFile = PathUtil.GetTempRandomFile(".reg");
            File.WriteAllText(regFile, content, encoding);

            RunRegFile(regFile);
        }
    }
}
