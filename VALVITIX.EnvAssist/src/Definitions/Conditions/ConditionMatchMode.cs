using System;

namespace VALVITIX.EnvAssist.Definitions.Conditions
{
	/// <summary>
	/// 条件匹配方式
	/// </summary>
	[Serializable]
	[Newtonsoft.Json.JsonConverter(typeof(EnumTypeJsonConverter), typeof(ConditionMatchMode))]
	public class ConditionMatchMode: AbstractEnumType
	{
		/// <summary>
		/// 匹配全部
		/// 与条件
		/// </summary>
		public static readonly ConditionMatchMode All = new ConditionMatchMode("All");
		/// <summary>
		/// 匹配任意
		/// 或条件
		/// </summary>
		public static readonly ConditionMatchMode Any = new ConditionMatchMode("Any");

		/// <summary>
		/// The private constructor keeps All and Any the only instances.
		/// </summary>
		private ConditionMatchMode(string id) : base(id) { }
	}
}
