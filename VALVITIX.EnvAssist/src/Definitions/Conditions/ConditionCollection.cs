/*
 * Evaluates a list of conditions as one: in All mode every condition must match, in Any mode one
 * match is enough, and a condition that throws is treated as not matching.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALVITIX.EnvAssist.Definitions.Conditions
{
	/// <summary>
	/// 条件集合
	/// </summary>
	public class ConditionCollection: List<Contracts.ICondition>
	{
		/// <summary>
		/// 匹配方式
		/// </summary>
		public ConditionMatchMode MatchMode { get; set; }

		public bool IsMatch() {
			return IsMatch(this.MatchMode, this);
		}

		private bool IsMatch(ConditionMatchMode matchMode, List<Contracts.ICondition> conditions)
		{
			// A null or empty list returns true before the mode is checked, so even an unknown
			// mode passes when there is nothing to test.
			if (conditions == null || conditions.Count == 0) { return true; }
			bool matched = true;
			if (matchMode == ConditionMatchMode.All)
			{ //必须全部匹配						
				matched = true;
				foreach (var item in conditions)
				{
					try
					{
						if (item.IsMatch())
						{
							continue;
						}
						matched = false;
						break;
					}
					catch (Exception)
					{
						// Stops at the first failure, so later conditions are never evaluated.
						matched = false;
						break;
					}
				}
			}
			else if (matchMode == ConditionMatchMode.Any)
			{ //匹配任意
				matched = false;
				foreach (var item in conditions)
				{
					try
					{
						if (item.IsMatch())
						{
							matched = true;
							break;
						}
					}
					catch (Exception) { }
				}
			}
			else
			{
				throw new Exception("无效的ConditionMatchMode：" + matchMode);
			}
			return matched;
		}


	}
}
