/*
 * Checks one file on disk for a condition: that it exists, that it is absent, or how its product
 * version compares with the configured value. Only the first entry of Operation chooses which
 * check runs. For the version checks, IsMatch gets the local version string from GetSysValue. It
 * then passes that string to the value type's Compare, together with OperationOption, Value and
 * the full Operation.
 */
using System;
using System.IO;
using VALVITIX.EnvAssist.Definitions.Conditions;
using System.Diagnostics;
using VALVITIX.EnvAssist.Definitions.Contracts;

namespace VALVITIX.EnvAssist.Definitions.Conditions
{
    [Serializable]
    public class ByFileCondition : AbstractCondition
    {
        public override ConditionType Type
        {
            get { return ConditionType.ByFile; }
        }

        public override object GetSysValue()
        {
            String localVersion = null;
            // Only the version operations read the file. For Exists, NotExists or any other
            // operation this returns null.
            if (Operation[0] == OperationType.FileVersionEquals || Operation[0] == OperationType.FileVersionGreater || Operation[0] == OperationType.FileVersionGreaterOrEquals)
            {
                localVersion = GetFileVersion(Path);
            }

            return localVersion;
        }

        public override bool IsMatch()
        {
            if (Operation[0] == OperationType.Exists)
            {
                return File.Exists(Path);
            }
            else if (Operation[0] == OperationType.NotExists)
            {
                return !File.Exists(Path);
            }
            else if (Operation[0] == OperationType.FileVersionEquals || Operation[0] == OperationType.FileVersionGreater || Operation[0]  == OperationType.FileVersionGreaterOrEquals)
            {
                Object inputValue = GetSysValue();
                // A null version, from a missing file or one without version data, is passed to
                // Compare unchanged.
                return ValueType.Compare(inputValue, OperationOption, Value, Operation);
            }
            else
            {
                // Any other first operation counts as a configuration error and ends the check
                // with an exception.
                throw new Exception("ByFile中type字段设置为支持的类型：" + Operation?.ToString());
            }
        }

        public static String GetFileVersion(String path)
        {
            // A missing file or one without a version resource has no version.
            if (!File.Exists(path)) return null;
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(path);
            return info.ProductVersion?.Replace(",", ".").Replace(" ", "");
        }
    }
}
