/*
 * Lists the kinds of condition, ByFile, ByRegistry and ByCode, as fixed instances carrying string
 * ids, with JSON handled by EnumTypeJsonConverter instead of a real enum.
 */
using System;

namespace VALVITIX.EnvAssist.Definitions.Conditions
{
	/// <summary>
	/// 条件类型
	/// </summary>
	[Serializable]
	[Newtonsoft.Json.JsonConverter(typeof(EnumTypeJsonConverter), typeof(ConditionType))]
	public class ConditionType: AbstractEnumType
	{
		/// <summary>
		/// 文件条件
		/// </summary>
		public static readonly ConditionType ByFile = new ConditionType("ByFile");
		/// <summary>
		/// 注册表条件
		/// </summary>
		public static readonly ConditionType ByRegistry = new ConditionType("ByRegistry");
		/// <summary>
		/// 代码条件
		/// </summary>
		public static readonly ConditionType ByCode = new ConditionType("ByCode");

		/// <summary>
		/// Being private, no other ids can be created outside this class.
		/// </summary>
		private ConditionType(string id) : base(id) { }
	}
}
