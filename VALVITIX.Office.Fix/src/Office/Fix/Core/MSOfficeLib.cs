/*
 * Lists the types in the Word interop assembly that carry a GuidAttribute, wrapping each in an
 * OfficeTypeInfo with its braced GUID, name and namespace, sorted by name. The class and interface
 * getters each rerun this full reflection scan and then keep only one kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace VALVITIX.Office.Fix.Core
{
    class MSOfficeLib
    {
        /// <summary>
        /// 辅助信息
        /// </summary>
        public class OfficeTypeInfo
        {
            public Type Type;//类型

            public string GUID;//guid(带格式)

            public string Name;//类名

            public string Namespace;//命名空间

            /// <summary>
            /// 类型是类
            /// </summary>
            public bool IsClass
            {
                // Reads through the Type field, so Type must be set before IsClass, IsInterface or
                // ToString is used.
                get { return Type.IsClass; }
            }


            public bool IsInterface
            {
                get { return Type.IsInterface; }
            }


            public override string ToString()
            {
                // Fields are joined with plain commas and nothing is escaped, giving e.g.
                // "Name,Namespace,{guid},True,False".
                return string.Format("{0},{1},{2},{3},{4}", Name, Namespace, GUID, IsClass, IsInterface);
            }
        }

        /// <summary>
        /// 获取所有Office的com类型
        /// </summary>
        public IList<OfficeTypeInfo> GetAllOfficeComClassOrInterface()
        {
            List<OfficeTypeInfo> results = new List<OfficeTypeInfo>();

            // Only the one assembly that defines Word's Application type is scanned.
            Assembly assembly = typeof(Microsoft.Office.Interop.Word.Application).Assembly;

            List<Type> types = assembly.GetTypes().ToList<Type>();

            for (int i = 0; i < types.Count; i++)
            {
                Type type = types[i];
                object[] attrs = type.GetCustomAttributes(typeof(GuidAttribute), true);
                string guid = string.Empty;
                if (attrs.Length > 0)
                {
                    // Only the first GuidAttribute returned is used.
                    GuidAttribute ga = (GuidAttribute)attrs[0];
                    guid = ga.Value;
                    // Wraps the raw value in braces, so "abc" becomes "{abc}".
                    guid = "{" + guid + "}";
                }
                // A type without a GuidAttribute leaves guid empty and is skipped.
                if (string.IsNullOrWhiteSpace(guid))
                {
                    continue;
                }
                OfficeTypeInfo ti = new OfficeTypeInfo()
                {
                    Type = type,
                    GUID = guid,
                    Name = type.Name,
                    Namespace = type.Namespace
                };
                results.Add(ti);
            }
            // OrderBy is stable, so types with the same Name keep their scan order.
            return results.OrderBy(s => s.Name).ToList();
        }

        /// <summary>
        /// 获取所有Office的com类
        /// </summary>
        public IList<OfficeTypeInfo> GetAllOfficeComClass()
        {
            // A type that is neither a class nor an interface, such as an enum with a GUID,
            // appears in neither filtered list.
            return GetAllOfficeComClassOrInterface().ToList().FindAll(s => s.IsClass);
        }

        /// <summary>
        /// 获取所有Office的com接口
        /// </summary>
        public IList<OfficeTypeInfo> GetAllOfficeComInterface()
        {
            return GetAllOfficeComClassOrInterface().ToList().FindAll(s => s.IsInterface);
        }
    }
}
