/*
 * Holds one checkable package: its descriptive fields, three condition collections, the results of
 * checking them, its repair solutions and the thread repairing it. A checker sets IsInstalled,
 * IsVersionMatch and IsIntegrityMatch from the install, version and integrity conditions.
 * IsMatched reports the package healthy only when all three are true. GetLocalVersion and
 * GetServerVersion both walk the version conditions to produce a display version. The first reads
 * the machine's value through GetSysValue; the second reads the condition's first configured
 * Value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VALVITIX.EnvAssist.Definitions.Conditions;
using System.Threading;
using VALVITIX.EnvAssist.Definitions.Contracts;
using VALVITIX.EnvAssist.Definitions.ValueTypes;

namespace VALVITIX.EnvAssist.Definitions
{
    /// <summary>
    /// 包信息
    /// </summary>
    public class PackageInfo
    {
        /// <summary>
        /// 名称
        /// </summary>
        public String Name;

        /// <summary>
        /// 编码  对应  config.xml中 检查配置包节点中的 id属性
        /// </summary>
        public String Id;

        /// <summary>
        /// 描述信息
        /// </summary>
        public String Description;

        /// <summary>
        /// 修复工具
        /// </summary>
        public String FixTool;

        /// <summary>
        /// 要求的版本信息
        /// </summary>
        public String RequiredVersionDesc;

        /// <summary>
        /// 是否运行中
        /// </summary>
        public bool IsRunning = false;

        /// <summary>
        /// 是否已安装
        /// </summary>
        public bool IsInstalled = false;

        /// <summary>
        /// 版本是否匹配
        /// </summary>
        public bool IsVersionMatch = false;

        /// <summary>
        /// 完整性是否满足
        /// </summary>
        public bool IsIntegrityMatch = false;

        /// <summary>
        /// 是否已隐藏
        /// </summary>
        public bool IsHidden { get; private set; }

        /// <summary>
        /// 隐藏此项目
        /// </summary>
        public void Hide()
        {
            IsHidden = true;
        }

        /// <summary>
        /// 只显示本项目
        /// </summary>
        public void Show()
        {
            IsHidden = false;
        }

        /// <summary>
        /// 安装条件
        /// </summary>
        public ConditionCollection InstallConditions;

        /// <summary>
        /// 版本条件
        /// </summary>
        public ConditionCollection VersionConditions;

        /// <summary>
        /// 完整条件
        /// </summary>
        public ConditionCollection IntegrityConditions;

        /// <summary>
        /// 包的修复方式
        /// </summary>
        public List<ISolution> Solutions;

        /// <summary>
        /// 修复线程对象（如果这个包正在修复）
        /// </summary>
        public Thread ThreadObj = null;

        /// <summary>
        /// 是否支持快速修复
        /// </summary>
        public bool IsSupportQuickCheck = false;

        /// <summary>
        /// 返回包的 名称,编码
        /// </summary>
        public override string ToString()
        {
            // Produces "Name,Id", so a package named Foo with Id 12 gives "Foo,12". A null field
            // prints as empty.
            return String.Format("{0},{1}", this.Name, this.Id);
        }

        /// <summary>
        /// 获取版本号
        /// </summary>
        /// <returns></returns>
        public String GetLocalVersion()
        {
            // Returns the result of the first condition whose value type is Version or Number and
            // that converts without throwing. A condition that throws is skipped and the next one
            // is tried. The method returns null when none succeeds or the collection is empty.
            for (int i = 0; i < VersionConditions.Count; i++)
            {
                try
                {
                    ICondition condition = this.VersionConditions[i];
                    if (condition.ValueType.Type == ValueTypeEnum.Version)
                    {
                        Object input = condition.GetSysValue();
                        // If Convert yields null, the ToString call throws, and the catch moves on
                        // to the next condition.
                        Version version = (Version)condition.ValueType.Convert(input);
                        return version.ToString();
                    }
                    else if (condition.ValueType.Type == ValueTypeEnum.Number)
                    {
                        Object input = condition.GetSysValue();
                        return condition.ValueType.Convert(input).ToString();
                    }
                }
                catch (Exception) { }
            }

            return null;
        }


        /// <summary>
        /// 获取版本号
        /// </summary>
        /// <returns></returns>
        public String GetServerVersion()
        {
            // Walks the conditions the same way as GetLocalVersion, but converts the configured
            // expected value instead of the machine's value.
            for (int i = 0; i < VersionConditions.Count; i++)
            {
                try
                {
                    ICondition condition = this.VersionConditions[i];
                    if (condition.ValueType.Type == ValueTypeEnum.Version)
                    {
                        // An empty Value makes this index throw, and the catch treats that like
                        // any other failing condition.
                        Object input =condition.Value[0];
                        Version version = (Version)condition.ValueType.Convert(input);
                        return version.ToString();
                    }
                    else if (condition.ValueType.Type == ValueTypeEnum.Number)
                    {
                        Object input =condition.Value[0];
                        return condition.ValueType.Convert(input).ToString();
                    }
                }
                catch (Exception) { }
            }

            return null;
        }

        public bool IsMatched()
        {
            // All three flags default to false, so a package that was never checked is reported as
            // not matched.
            return this.IsVersionMatch && this.IsIntegrityMatch && this.IsInstalled;
        }
    }
}
