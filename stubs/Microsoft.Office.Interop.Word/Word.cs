// Stand-in for Microsoft Word's interop assembly (Microsoft.Office.Interop.Word), which no package
// registry serves. It holds only the members this product calls. The interfaces carry Word's
// interface GUIDs so that reflection over this assembly finds them; no Word is installed here, so
// creating ApplicationClass fails the way creating an unregistered COM class does.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveOptions
    {
        wdPromptToSaveChanges = -2,
        wdSaveChanges = -1,
        wdDoNotSaveChanges = 0
    }

    [Guid("00020970-0000-0000-C000-000000000046")]
    public interface Application
    {
        bool Visible { get; set; }
        string Version { get; }
        Documents Documents { get; }
        string Caption { get; set; }
        void Quit(object SaveChanges, object OriginalFormat, object RouteDocument);
    }

    [Guid("0002096C-0000-0000-C000-000000000046")]
    public interface Documents
    {
        Document Add(object Template, object NewTemplate, object DocumentType, object Visible);
    }

    [Guid("0002096B-0000-0000-C000-000000000046")]
    public interface Document
    {
        void Close(object SaveChanges, object OriginalFormat, object RouteDocument);
    }

    [Guid("000209FF-0000-0000-C000-000000000046")]
    public class ApplicationClass : Application
    {
        /// <summary>
        /// Word's class is not registered on this machine: this throws what COM gives then.
        /// </summary>
        public ApplicationClass()
        {
            throw new COMException("Retrieving the COM class factory for component with CLSID {000209FF-0000-0000-C000-000000000046} failed due to the following error: 80040154 Class not registered (Exception from HRESULT: 0x80040154 (REGDB_E_CLASSNOTREG)).", unchecked((int)0x80040154));
        }

        public bool Visible { get; set; }
        public string Version { get; private set; }
        public Documents Documents { get; private set; }
        public string Caption { get; set; }
        public void Quit(object SaveChanges, object OriginalFormat, object RouteDocument) { }
    }
}
