/*
 * Applies a protocol association setting through every browser handler found in this assembly.
 * GetAllBrowserAssos uses reflection to find concrete types that implement IBrowserAsso and
 * creates one instance of each. Asso then calls each instance with the same protocol and flag. By
 * default, an error from one handler is swallowed so the remaining handlers still run.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using VALVITIX.Protocol.BrowserAsso.Browsers;

namespace VALVITIX.Protocol.BrowserAsso
{
    public class BrowserProtocolHandler
    {
        /// <summary>
        /// 关联协议
        /// </summary>
        /// <param name="protocol">协议</param>
        /// <param name="isForbid">被禁止</param>
        public void Asso(string protocol,bool isForbid, bool isIgnoreError=true)
        {
            // A fresh set of instances is built on every call, so no handler state carries over
            // between calls.
            var associations = this.GetAllBrowserAssos();
            foreach (var asso in associations)
            {
                try
                {
                    asso.Asso(protocol, isForbid);
                }
                catch (Exception)
                {
                    // When isIgnoreError is false, the first failure is rethrown with its original
                    // stack trace and ends the loop. Handlers before it have already applied and
                    // handlers after it are not run.
                    if (!isIgnoreError)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// 获取所有的浏览器关联
        /// </summary>
        /// <returns></returns>
        public List<IBrowserAsso> GetAllBrowserAssos()
        {
            var assos = new List<IBrowserAsso>();
            // Handlers are found by interface full name, so any class in this assembly that
            // implements IBrowserAsso is used without being registered anywhere.
            var types = Assembly.GetExecutingAssembly().GetTypes().ToList().FindAll(m => m.GetInterface(typeof(IBrowserAsso).FullName) != null)
                .ToList();
            foreach (var type in types)
            {
                // Interfaces count as abstract, so interfaces derived from IBrowserAsso are
                // skipped along with abstract base classes.
                if (type.IsAbstract)
                    continue;
                // Activator.CreateInstance needs a public parameterless constructor.
                var asso = Activator.CreateInstance(type) as IBrowserAsso;
                if (asso == null)
                    continue;
                assos.Add(asso);
            }
            return assos;
        }
    }
}
