using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using VALVITIX.EnvAssist.Definitions.Contracts;

namespace VALVITIX.EnvAssist.Definitions.Conditions
{
	/// <summary>
	/// 注册表条件
	/// </summary>
	[Serializable]
	public class ByRegistryCondition : AbstractCondition
	{
		public override ConditionType Type
		{
			get { return ConditionType.ByRegistry; }
		}

		/// <summary>
		/// 名称
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// 获得系统实际值
		/// </summary>
		/// <returns></returns>
		public override object GetSysValue()
		{
			RegistryKey reg = null;
			if (this.Path.StartsWith("HKEY_CLASSES_ROOT", StringComparison.InvariantCultureIgnoreCase))
			{
				reg = Registry.ClassesRoot;
			}
			else if (this.Path.StartsWith("HKEY_CURRENT_USER", StringComparison.InvariantCultureIgnoreCase))
			{
				reg = Registry.CurrentUser;
			}
			else if (this.Path.StartsWith("HKEY_LOCAL_MACHINE", StringComparison.InvariantCultureIgnoreCase))
			{
				reg = Registry.LocalMachine;
			}
			else if (this.Path.StartsWith("HKEY_USERS", StringComparison.InvariantCultureIgnoreCase))
			{
				reg = Registry.Users;
			}
			else if (this.Path.StartsWith("HKEY_CURRENT_CONFIG", StringComparison.InvariantCultureIgnoreCase))
			{
				reg = Registry.CurrentConfig;
			}
			else
			{
				throw new Exception("未知注册表项：" + this.Path);
			}
			// Everything after the first backslash is the subkey path; a bare hive name with no
			// backslash opens the hive itself.
			int firstPos = this.Path.IndexOf("\\");
			string subPath = firstPos < 0 ? string.Empty : this.Path.Substring(firstPos + 1);
			// OpenSubKey opens read-only and returns null when the key is missing; an absent key
			// then has no subkeys and no value.
			using (RegistryKey subReg = reg.OpenSubKey(subPath))
			{
				// Cached here so IsMatch can test for a subkey named Name; GetSysValue must run first
				// or the list stays empty.
				subNames = subReg == null ? new List<string>() : subReg.GetSubKeyNames().ToList();
				return subReg?.GetValue(this.Name);
			}
		}

		private List<string> subNames = new List<string>();
		public override bool IsMatch()
		{
			object sysValue = GetSysValue();
			// Only the first operation picks the mode; Exists and NotExists test subkey names
			// (ignoring case, as the registry does), not the value named Name.
			if (this.Operation[0] == OperationType.Exists)
			{
				return subNames.Contains(Name, StringComparer.OrdinalIgnoreCase);
			}
			else if (this.Operation[0] == OperationType.NotExists)
			{
				return !subNames.Contains(Name, StringComparer.OrdinalIgnoreCase);
			}
			else
			{
				return ValueType.Compare(sysValue, this.OperationOption, this.Value, this.Operation);
			}
		}

	}
}
