using System;
using System.Collections.Generic;

using System.Xml;

using System.IO;
using VALVITIX.EnvAssist.Definitions;
using VALVITIX.EnvAssist.Definitions.Roles;
using VALVITIX.EnvAssist.Definitions.Regions;
using VALVITIX.EnvAssist.Definitions.Conditions;
using VALVITIX.EnvAssist.Definitions.Solutions;
using VALVITIX.EnvAssist.Definitions.OperationOptions;
using VALVITIX.EnvAssist.Definitions.ValueTypes;

namespace VALVITIX.EnvAssist
{
    /// <summary>
    /// 配置文件存储定义类实现
    /// </summary>
    public class ConfigStorage
    {
        /// <summary>
        /// Parses packages with their conditions and solutions, then regions whose roles reference
        /// packages by Id. An unknown solution or condition type, a missing required attribute or
        /// an unresolved package reference throws, so no partly read config is returned.
        /// </summary>
        public ConfigInfo Read(string path)
        {
            ConfigInfo conf = new ConfigInfo();

            conf.Roles = new List<RoleInfo>();

            XmlDocument doc = new XmlDocument();
            // With no resolver and DTDs ignored, loading fetches nothing outside the file.
            doc.XmlResolver = null;
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.DtdProcessing = DtdProcessing.Ignore;
            using (XmlReader reader = XmlReader.Create(path, readerSettings))
            {
                doc.Load(reader);
            }

            // Paths are relative to the root element, e.g. root/Packages/Package.
            XmlNodeList pkgNodeList = doc.DocumentElement.SelectNodes("Packages/Package");
            conf.Packages = new List<PackageInfo>();


            foreach (XmlNode pkgNode in pkgNodeList)
            {
                PackageInfo pkgInfo = new PackageInfo();
                // name and id are required; a missing attribute makes Attributes[...] null and
                // .Value throws.
                pkgInfo.Name = pkgNode.Attributes["name"].Value;
                pkgInfo.Id = pkgNode.Attributes["id"].Value;
                pkgInfo.RequiredVersionDesc = pkgNode.GetAttributeValue("requiredVersionDesc", string.Empty);
                pkgInfo.IsSupportQuickCheck = pkgNode.GetAttributeValue<bool>("quickCheck", false);
                // CR, LF, tab and space are trimmed from both ends.
                pkgInfo.Description = pkgNode.GetAttributeValue("Description", string.Empty).Trim("\r\n\t ".ToCharArray());
                pkgInfo.FixTool = pkgNode.GetAttributeValue<string>("fixTool", "");
                pkgInfo.Solutions = new List<Definitions.Contracts.ISolution>();
                conf.Packages.Add(pkgInfo);

                //解析安装条件
                pkgInfo.InstallConditions = new Definitions.Conditions.ConditionCollection();
                ReadConditionNode(pkgNode, "InstallConditions", pkgInfo.InstallConditions);

                //解析版本条件
                pkgInfo.VersionConditions = new Definitions.Conditions.ConditionCollection();
                ReadConditionNode(pkgNode, "VersionConditions", pkgInfo.VersionConditions);

                //解析完整性条件
                pkgInfo.IntegrityConditions = new Definitions.Conditions.ConditionCollection();
                ReadConditionNode(pkgNode, "IntegrityConditions", pkgInfo.IntegrityConditions);

                //解析解决方案
                XmlNodeList solutionNodeList = pkgNode.SelectNodes("Solutions/Solution");
                foreach (XmlNode solutionNode in solutionNodeList)
                {
                    Definitions.Contracts.ISolution solution = null;
                    string type = solutionNode.Attributes["type"].Value;
                    string url = solutionNode.Attributes["url"].Value;

                    // An unknown type parses to null, matches neither branch and reaches the throw
                    // below.
                    SolutionType solutionType = AbstractEnumType.Parse<SolutionType>(type);
                    if (solutionType == SolutionType.Download)//下载安装
                    {
                        string fileName = solutionNode.GetAttributeValue<string>("filename", "");
                        string args = solutionNode.GetAttributeValue<string>("arguments", "");
                        // An unrecognised continueMode leaves ContinueMode null without an error.
                        string continueMode = solutionNode.GetAttributeValue<string>("continueMode", "Auto");

                        string md5Str = solutionNode.GetAttributeValue<string>("md5", "") ;
                        md5Str = md5Str.Trim();
                        DownloadSolution inst = new DownloadSolution();
                        inst.Url = url;
                        inst.FileName = fileName;
                        inst.Arguments = args;
                        inst.ContinueMode = AbstractEnumType.Parse<ContinueMode>(continueMode);
                        inst.Md5 = md5Str;

                        inst.BeforeActions = new List<BeforeAction>();
                        XmlNodeList beforeNodeList = solutionNode.SelectNodes("BeforeActions/Action");
                        BeforeAction beforeAction = null;
                        foreach (XmlNode beforeNode in beforeNodeList)
                        {
                            beforeAction = new BeforeAction();
                            beforeAction.FileName = beforeNode.GetAttributeValue<string>("filename","");
                            beforeAction.Arguments = beforeNode.GetAttributeValue<string>("arguments","");
                            // waitMaxSec defaults to 0 when absent.
                            beforeAction.WaitMaxSec = beforeNode.GetAttributeValue<int>("waitMaxSec", 0);

                            inst.BeforeActions.Add(beforeAction);
                        }

                        inst.UninstallActions = new List<UninstallAction>();

                        XmlNodeList uninstallNodeList = solutionNode.SelectNodes("UninstallActions/Uninstall");
                        UninstallAction uninstAct = null;
                        foreach (XmlNode uninstNode in uninstallNodeList)
                        {
                            uninstAct = new UninstallAction();
                            uninstAct.AppName = uninstNode.GetAttributeValue<string>("appName", "");
                            inst.UninstallActions.Add(uninstAct);
                        }

                        solution = inst;
                    }
                    else if (solutionType == SolutionType.Visit)//访问网页
                    {
                        solution = new VisitSolution();
                        // Visit keeps only the url; the url attribute is still required for every
                        // solution type.
                        solution.Url = url;
                    }
                    else { throw new Exception("无效解决方案类型：" + type); }

                    pkgInfo.Solutions.Add(solution);
                }
            }


            conf.Regions = new List<RegionInfo>();
            XmlNodeList regionNodeList = doc.DocumentElement.SelectNodes("Regions/Region");
            foreach (XmlNode regionNode in regionNodeList)
            {
                RegionInfo region = new RegionInfo();
                conf.Regions.Add(region);
                // An unknown region id leaves Type null rather than throwing.
                region.Type = AbstractEnumType.Parse<RegionType>(regionNode.Attributes["id"].Value);
               
                // Regions are read after all packages because PackageRef is resolved against
                // conf.Packages. Reading them earlier would make every reference fail.
                region.Roles = ReadRoles(regionNode.SelectNodes("Role"),conf.Packages);
                region.Description = regionNode.GetAttributeValue<string>("description", string.Empty);
            }

            
            return conf;
        }

        public ConfigInfo Read()
        {
            return Read(GlobalContexts.CONFIG_XML_PATH);
        }

        private List<RoleInfo> ReadRoles(XmlNodeList roleNodeList, List<PackageInfo> packages )
        {
            List<RoleInfo> roles = new List<RoleInfo>();
            RoleInfo role;
            string roleType;
            foreach(XmlNode roleNode in roleNodeList)
            {
                role = new RoleInfo();
                roles.Add(role);
                roleType = roleNode.Attributes["id"].Value;
                role.Type = AbstractEnumType.Parse<RoleType>(roleType);

                role.Packages = new List<PackageInfo>();
                XmlNodeList packageRefNodeList = roleNode.SelectNodes("PackageRef");
                foreach (XmlNode packageRefNode in packageRefNodeList)
                {
                    string packageRef = packageRefNode.InnerText.Trim();
                    // The trimmed text must equal a package Id exactly, case-sensitive; the first
                    // package with that Id is used.
                    PackageInfo pkg = packages.Find(m => m.Id == packageRef);
                    if (pkg == null) { throw new Exception("未找到包id为：" + packageRef + "的包"); }
                    role.Packages.Add(pkg);
                }
            }

            return roles;
        }


        private static void ReadConditionNode(XmlNode packageNode, string conditionNodeName, Definitions.Conditions.ConditionCollection conditions)
        {
            XmlNode node = packageNode.SelectSingleNode(conditionNodeName);
            // A missing section leaves the collection empty with its default MatchMode.
            if (node == null) { return; }

            XmlNodeList conditionNodeList = node.SelectNodes("Condition");

            // matchMode defaults to "Any" and is matched case-insensitively.
            conditions.MatchMode = AbstractEnumType.Parse<ConditionMatchMode>(node.GetAttributeValue<string>("matchMode", "Any"));
            if(conditions.MatchMode == null)
            {
                throw new Exception("matchMode值无效！");
            }

            foreach (XmlNode conditionNode in conditionNodeList)
            {
                Definitions.Contracts.ICondition condition = null;
                string type = conditionNode.Attributes["type"].Value;
                string operationOption = conditionNode.GetAttributeValue<string>("operationOption", "Fixed");
                // operation is required and comma-separated with empty entries dropped, e.g.
                // "a,,b" gives two operators. An unknown name becomes a null entry.
                var ops=conditionNode.Attributes["operation"].Value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // value is optional; "1,2" gives two strings, which stay strings in valueList, and
                // absent gives an empty array.
                var values = conditionNode.GetAttributeValue<string>("value", "").Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                string valueType = conditionNode.GetAttributeValue<string>("valueType","String");
                ConditionType conditionType = AbstractEnumType.Parse<ConditionType>(type);
                OperationOption operOption = AbstractEnumType.Parse<OperationOption>(operationOption);

                OperationType[] operators = new OperationType[ops.Length];
                for(int i=0;i<ops.Length;i++)
                {
                    operators[i]=AbstractEnumType.Parse<OperationType>(ops[i]);
                }
                object[] valueList = new object[values.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    valueList[i]=values[i];
                }

                ValueTypeEnum valueTypeEnum = AbstractEnumType.Parse<ValueTypeEnum>(valueType);

                if (conditionType == ConditionType.ByFile)
                {
                    // ByFile requires path.
                    string path = conditionNode.Attributes["path"].Value;
                    ByFileCondition inst = new ByFileCondition();
                    inst.OperationOption = operOption;
                    inst.Operation = operators;
                    inst.Path = path;
                    inst.Value = valueList;
                    inst.SetValueTypeEnum(valueTypeEnum);

                    condition = inst;
                }
                else if (conditionType == ConditionType.ByRegistry)
                {
                    // ByRegistry requires both path and name.
                    string path = conditionNode.Attributes["path"].Value;
                    string name = conditionNode.Attributes["name"].Value;

                    ByRegistryCondition inst = new ByRegistryCondition();
                    inst.OperationOption = operOption;
                    inst.Operation = operators;
                    inst.SetValueTypeEnum(valueTypeEnum);
                    inst.Path = path;
                    inst.Name = name;
                    inst.Value = valueList;

                    condition = inst;
                }
                else if(conditionType == ConditionType.ByCode)
                {
                    // ByCode requires path, name and value attributes; para is optional.
                    string path = conditionNode.Attributes["path"].Value;
                    string name = conditionNode.Attributes["name"].Value;
                    string cvalue = conditionNode.Attributes["value"].Value;
                    string para = conditionNode.GetAttributeValue<string>("para", "");

                    ByCodeCondition inst = new ByCodeCondition();
                    inst.OperationOption = operOption;
                    inst.Operation = operators;
                    inst.SetValueTypeEnum(valueTypeEnum);
                    inst.Path = path;
                    inst.Name = name;
                    inst.Value = valueList;
                    inst.Para = para;

                    condition = inst;

                }
                else { throw new Exception("无效条件类型：" + type); }

                conditions.Add(condition);
            }
        }


    }

}
