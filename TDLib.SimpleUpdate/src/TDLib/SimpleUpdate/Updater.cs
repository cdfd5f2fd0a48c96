using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using TDLib.SimpleUpdate.Definitions;
using TDLib.SimpleUpdate.Outers.Utils;
using TDLib.Utils;
using TDLib.SimpleUpdate.Outers;
using VALVITIX.Utils;
using VALVITIX.Utils.Compression;
using VALVITIX.Windows.Dialogs;

namespace TDLib.SimpleUpdate
{
    /// <summary>
    /// 提供获取或产生新更新包的基础方法
    /// </summary>
    public class Updater
    {
        /// <summary>
        /// Backing field for Instance, created on first read of Instance.
        /// </summary>
        private static Updater _instance;
        /// <summary>
        /// A static constructor runs before the type is first used, so this process-wide callback
        /// is in place before any download; it accepts a server certificate only when the SSL
        /// policy check reports no errors.
        /// </summary>
        static Updater() {
            // Http 证书验证回调
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (obj, x509, chain, errors) => errors == System.Net.Security.SslPolicyErrors.None;
        }
        /// <summary>
        /// The private constructor leaves Instance as the only way to get an Updater, so every
        /// caller shares one Context.
        /// </summary>
        private Updater() { }
        public static Updater Instance { get { if (_instance == null) _instance = new Updater(); return _instance; } }
        public event EventHandler UpdatePreStart;
        public event EventHandler UpdateStarting;
        public event EventHandler UpdateFinished;
        public event EventHandler PackageDownloadProgressChanged;
        /// <summary>
        /// Shared state for both phases: DoWork handlers fill it on worker threads, and the
        /// completion handlers branch on the flags they set.
        /// </summary>
        public UpdateContext Context = new UpdateContext();
        /// <summary>
        /// Each Do* helper raises its event with empty args and skips it when no handler is
        /// attached.
        /// </summary>
        private void DoUpdatePreStart() {
            if (UpdatePreStart != null) {
                UpdatePreStart(this, EventArgs.Empty);
            }
        }
        private void DoUpdateStarting() {
            if (UpdateStarting != null) {
                UpdateStarting(this, EventArgs.Empty);
            }
        }
        private void DoUpdateFinished() {
            if (UpdateFinished != null) {
                UpdateFinished(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// The event carries no data, so handlers read progress from the PackageInfo objects in
        /// Context.Packages.
        /// </summary>
        private void DoPackageDownloadProgressChanged() {
            if (PackageDownloadProgressChanged != null) {
                PackageDownloadProgressChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 开始检查更新
        /// </summary>
        public void BeginCheckUpdate(string url) {
            // A second call while a check is running returns at once; the flag is cleared again in
            // checkUpdateWorker_RunWorkerCompleted.
            if (Instance.Context.IsInUpdateMode) return;

            // 互斥名避免被固定，以便在服务器端调整所在目录
            Instance.Context.DoOutput("互斥名：" + Instance.Context.MutexName);
            // FileLocker's later IsFileLocked, LockFile and ReleaseFile calls in the completion
            // handler work on the path set here from the mutex name.
            FileLocker.SetCustomLockedFilePath(Instance.Context.MutexName);

            Instance.Context.IsInUpdateMode = true;
            Instance.Context.UpdateDownloadUrl = url;
            // The fetched manifest is saved to this path before the updater is launched, and the
            // path is passed to it as /infopath.
            Instance.Context.UpdateInfoFilePath = Instance.Context.UpdateTempRoot + "\\update.xml";

            BackgroundWorker checkUpdateWorker = new BackgroundWorker();
            checkUpdateWorker.WorkerReportsProgress = true;
            checkUpdateWorker.DoWork += checkUpdateWorker_DoWork;
            checkUpdateWorker.RunWorkerCompleted += checkUpdateWorker_RunWorkerCompleted;
            // DoWork runs on a thread-pool thread; RunWorkerCompleted is raised through the
            // caller's synchronization context when there is one, such as a Windows Forms UI
            // thread, which is where the dialogs are shown.
            checkUpdateWorker.RunWorkerAsync();
        }

        private string FixPackageBaseUrl(string xml) {
            // packageBaseUrl 若为空则设置为更新信息地址所在目录
            XmlDocument doc = new XmlDocument(); doc.LoadXml(xml); XmlElement root = doc.DocumentElement;
            string packageBaseUrl = root.GetChildNodeValue("packageBaseUrl", "", true);
            if (string.IsNullOrWhiteSpace(packageBaseUrl)) {
                string url = Instance.Context.UpdateDownloadUrl;
                // Both separators are searched so this works for URLs and local Windows paths;
                // with neither present pos is -1, Substring throws, and the DoWork catch records
                // the error.
                int pos = url.LastIndexOfAny(new[] { '/', '\\' });
                packageBaseUrl = url.Substring(0, pos);
                root.GetOrAddChildNode("PackageBaseUrl", true).InnerText = packageBaseUrl;
            }
            StringBuilder sb = new StringBuilder(); using (StringWriter sw = new StringWriter(sb)) { doc.Save(sw); }
            return sb.ToString();
        }

        /// <summary>
        /// 检查更新
        /// </summary>
        private void checkUpdateWorker_DoWork(object sender, DoWorkEventArgs e) {
            // Any failure in fetching, parsing or comparing versions leaves CheckUpdateSuccess
            // false and is stored for the completion handler to log.
            try {
                WebClient client = Instance.Context.CreateWebClient();
                byte[] buff = null;
                // Anything not starting with "http" (https included) is read as a local file path.
                if (Instance.Context.UpdateDownloadUrl.StartsWith("http", StringComparison.InvariantCultureIgnoreCase)) {
                    buff = client.DownloadData(Instance.Context.UpdateDownloadUrl);
                }
                else {//本地测试
                    buff = File.ReadAllBytes(Instance.Context.UpdateDownloadUrl);
                }
                Instance.Context.UpdateInfoTextContent = Encoding.UTF8.GetString(buff);

                // FixPackageBaseUrl
                Instance.Context.UpdateInfoTextContent = FixPackageBaseUrl(Instance.Context.UpdateInfoTextContent);

                Instance.Context.UpdateInfo = ReadUpdateInfo(Instance.Context.UpdateInfoTextContent);
                Trace.WriteLine("更新文件：" + Instance.Context.UpdateInfoFilePath);
                Trace.WriteLine("更新内容：" + Instance.Context.UpdateInfoTextContent);
                Instance.Context.ForceUpdate = Instance.Context.UpdateInfo.ForceUpdate;
                if (string.IsNullOrWhiteSpace(Instance.Context.UpdateInfo.AppVersion) ||// 空
                    Instance.Context.CurrentVersion >= new Version(Instance.Context.UpdateInfo.AppVersion)) {//无需升级
                    Instance.Context.IsUpdateNeeded = false;
                }
                else {
                    Instance.Context.IsUpdateNeeded = true;
                    // Only set on the update-needed branch; a blank requiredMinVersion lets any
                    // current version qualify.
                    Instance.Context.IsMeetMinVersion = true;
                    if (!string.IsNullOrWhiteSpace(Instance.Context.UpdateInfo.RequiredMinVersion) &&
                    Instance.Context.CurrentVersion < new Version(Instance.Context.UpdateInfo.RequiredMinVersion)) {
                        Instance.Context.IsMeetMinVersion = false;
                    }
                }
                Thread.Sleep(1000);
                // Set last, so it is true only when every step above completed.
                Instance.Context.CheckUpdateSuccess = true;
            }
            catch (Exception ex) {
                Instance.Context.CheckUpdateException = ex;
            }
        }
        /// <summary>
        /// Decides, after the check, whether to launch the updater and which processes to end.
        /// </summary>
        private void checkUpdateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            try {
                if (!Instance.Context.CheckUpdateSuccess) {
                    Instance.Context.DoOutput("检测更新DoWork异常：", Instance.Context.CheckUpdateException);
                }
                else {
                    if (Instance.Context.IsUpdateNeeded) {
                        // An existing lock means another process already started the update, so
                        // this one exits.
                        if (FileLocker.IsFileLocked()) {
                            Instance.Context.DoOutput("更新程序已启动，即将结束当前程序！");
                            Environment.Exit(0);
                            return;
                        }
                        else {
                            // The lock is taken before the prompt, so a check in another process
                            // sees it while the user is still deciding.
                            FileLocker.LockFile();
                        }
                        if (!Instance.Context.IsMeetMinVersion) {
                            Instance.Context.DoOutput("当前版本太低，无法更新！");
                            MsgBox.Warning("当前版本太低，无法更新！");
                        }
                        else {
                            DoUpdateNeeded();
                        }
                    }
                    else {
                        Instance.Context.DoOutput("无需更新，程序即将退出！");
                    }
                }
                // Cleared so a later BeginCheckUpdate can run if this process keeps going.
                Instance.Context.IsInUpdateMode = false;
                // True only when DoUpdateNeeded launched the updater: then the process with
                // AppProcessId (unless parasitic) and this process are ended. Without a launch, a
                // non-parasitic process still ends, while a parasitic one keeps running.
                if (Instance.Context.IsBeginUpdateActivated) {
                    if (!Instance.Context.IsParasiticProcess) {
                        try {
                            Process parent = Process.GetProcessById(Instance.Context.AppProcessId);
                            parent.Kill();
                        }
                        catch (Exception ex) {
                            Console.WriteLine(ex.Message);
                        }
                    }
                    Process.GetCurrentProcess().Kill();
                    Environment.Exit(0);
                }
                else {
                    if (!Instance.Context.IsParasiticProcess) {
                        Process.GetCurrentProcess().Kill();
                        Environment.Exit(0);
                    }
                }
            }
            finally {
                // Releases the lock on paths that return normally.
                FileLocker.ReleaseFile();
            }
        }

        /// <summary>
        /// Reads the file as UTF-8 and parses it the same way as ReadUpdateInfo.
        /// </summary>
        public static UpdateInfo ReadUpdateInfoFromFile(string filePath) {
            string xml = File.ReadAllText(filePath, Encoding.UTF8);
            return ReadUpdateInfo(xml);
        }
        /// <summary>
        /// Maps root child elements to UpdateInfo, with absent elements taking the given defaults,
        /// and logs the raw XML.
        /// </summary>
        public static UpdateInfo ReadUpdateInfo(string xml) {
            UpdateInfo updateInfo = new UpdateInfo();
            Instance.Context.DoOutput(xml);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlElement root = doc.DocumentElement;

            updateInfo.ForceUpdate = root.GetChildNodeValue("forceUpdate", true);
            updateInfo.AppName = root.GetChildNodeValue<string>("appName", null);
            updateInfo.AppVersion = root.GetChildNodeValue<string>("appVersion", null);

            updateInfo.RequiredMinVersion = root.GetChildNodeValue<string>("requiredMinVersion", null);

            updateInfo.FileExecuteAfterUpdate = root.GetChildNodeValue<string>("fileExecuteAfterUpdate", null);
            updateInfo.FileExecuteArgsAfterUpdate = root.GetChildNodeValue("fileExecuteArgsAfterUpdate", "", true);

            updateInfo.UpdateContent = root.GetChildNodeValue<string>("updateContent", "");
            // The literal text \r\n in updateContent becomes a real line break, so the manifest
            // can store line breaks as escape text.
            updateInfo.UpdateContent = updateInfo.UpdateContent.Replace("\\r\\n", Environment.NewLine);

            updateInfo.PackageBaseUrl = root.GetChildNodeValue("packageBaseUrl", "", true);
            updateInfo.UpdateCompleteTip = root.GetChildNodeValue("updateCompleteTip", "", true);

            updateInfo.IsUpdateAppRegDisplayVersion = root.GetChildNodeValue<bool>("isUpdateAppRegDisplayVersion", false, true);
            updateInfo.AppRegDisplayName = root.GetChildNodeValue("appRegDisplayName", "", true);

            updateInfo.Packages = new List<PackageInfo>();
            XmlNodeList nodes = root.SelectNodes("packages/package");
            foreach (XmlNode node in nodes) {

                string url = node.GetChildNodeValue<string>("url", "").Trim();
                if (!url.StartsWith("http", StringComparison.InvariantCultureIgnoreCase)) {
                    url = updateInfo.PackageBaseUrl.TrimEnd('/') + '/' + url.TrimStart('/');
                }
                Instance.Context.DoOutput(url);
                string relativeDir = node.GetChildNodeValue("dir", "");
                string fileName = node.GetChildNodeValue("file", "");
                long packageSize = node.GetChildNodeValue<long>("size", 0);
                bool isEncoded = node.GetChildNodeValue("encoded", false);
                string md5 = node.GetChildNodeValue<string>("md5", null);
                // Backslashes at both ends of dir are trimmed so it combines as a relative path,
                // for example "\bin\" becomes "bin".
                updateInfo.Packages.Add(new PackageInfo { Url = url, RelativeDir = relativeDir.Trim('\\'), FileName = fileName, PackageSize = packageSize, IsEncoded = isEncoded, Md5 = md5 });
            }
            return updateInfo;
        }

        /// <summary>
        /// Builds a fresh manifest. It throws before writing anything if AppVersion or
        /// RequiredMinVersion does not parse as a Version, so a blank RequiredMinVersion is
        /// rejected here even though ReadUpdateInfo accepts it.
        /// </summary>
        public static void WriteUpdateInfo(UpdateInfo info, string savePath) {

            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<?xml version=\"1.0\"?><root></root>");
            XmlElement root = doc.DocumentElement;
            root.GetOrAddChildNode("appName").InnerText = info.AppName;
            root.GetOrAddChildNode("forceUpdate").InnerText = info.ForceUpdate.ToString();

            Version ver;
            if (!Version.TryParse(info.AppVersion, out ver)) {
                throw new Exception("AppVersion无效");
            }
            root.GetOrAddChildNode("appVersion").InnerText = info.AppVersion;
            if (!Version.TryParse(info.RequiredMinVersion, out ver)) {
                throw new Exception("RequiredMinVersion无效");
            }
            root.GetOrAddChildNode("requiredMinVersion").InnerText = info.RequiredMinVersion;

            root.GetOrAddChildNode("fileExecuteAfterUpdate").InnerText = info.FileExecuteAfterUpdate;
            root.GetOrAddChildNode("FileExecuteArgsAfterUpdate").InnerText = info.FileExecuteArgsAfterUpdate;

            root.GetOrAddChildNode("updateContent").InnerText = info.UpdateContent;
            root.GetOrAddChildNode("PackageBaseUrl").InnerText = info.PackageBaseUrl;
            root.GetOrAddChildNode("updateCompleteTip").InnerText = info.UpdateCompleteTip;

            root.GetOrAddChildNode("isUpdateAppRegDisplayVersion").InnerText = info.IsUpdateAppRegDisplayVersion.ToString();
            root.GetOrAddChildNode("appRegDisplayName").InnerText = info.AppRegDisplayName;

            XmlNode packagesNode = root.GetOrAddChildNode("packages");
            foreach (PackageInfo package in info.Packages) {
                XmlNode packageNode = packagesNode.AppendChildNode("package");
                packageNode.GetOrAddChildNode("url").InnerText = package.Url;
                packageNode.GetOrAddChildNode("dir").InnerText = package.RelativeDir;
                packageNode.GetOrAddChildNode("file").InnerText = package.FileName;
                packageNode.GetOrAddChildNode("size").InnerText = package.PackageSize.ToString();
                packageNode.GetOrAddChildNode("encoded").InnerText = package.IsEncoded.ToString();
                packageNode.GetOrAddChildNode("md5").InnerText = package.Md5;
            }

            // Overwrites the file as UTF-8 without a byte order mark.
            using (StreamWriter sw = new StreamWriter(savePath, false, new UTF8Encoding(false))) doc.Save(sw);
        }

        /// <summary>
        /// 执行更新操作
        /// </summary>
        private void DoUpdateNeeded() {
            // Reset so that a declined prompt or a failed launch leaves the completion handler on
            // its no-launch branch.
            Instance.Context.IsBeginUpdateActivated = false;
            // Forced updates skip the prompt; any answer other than OK cancels.
            if (Instance.Context.ForceUpdate) {
            }
            else if (MsgBox.Show("发现新版本，是否更新？", Context.UpdateInfo.AppName, MessageBoxButtons.OKCancel) != DialogResult.OK) {
                return;
            }
            try {
                // Written before the launch so the new process finds it at /infopath.
                File.WriteAllText(Context.UpdateInfoFilePath, Context.UpdateInfoTextContent, Encoding.UTF8);
                CopyAndStartUpdater();
                // Reached only when copying and launching did not throw.
                Instance.Context.IsBeginUpdateActivated = true;
            }
            catch (Exception ex) {
                Instance.Context.DoOutput("检测更新DoUpdateNeeded异常", ex);
            }
        }

        /// <summary>
        /// Returns false without copying when the assembly path does not contain the executing
        /// assembly's directory, as with framework assemblies. Returns null when loading or copying
        /// a reference fails, and true otherwise. The recursion follows references, so every local
        /// dependency lands in the temp root; a reference that returns false is simply skipped.
        /// </summary>
        private bool? CopyAssemblyToUpdateRoot(Assembly assembly) {
            string assemblyFilePath = assembly.Location;
            if (!assemblyFilePath.Contains(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)))
                return false;

            string destFileName = Path.Combine(Context.UpdateTempRoot, Path.GetFileName(assemblyFilePath));
            Trace.TraceInformation(string.Format("复制程序集 {0} 到 {1}", assemblyFilePath, destFileName));
            File.Copy(assemblyFilePath, destFileName, true);

            foreach (AssemblyName assemblyName in assembly.GetReferencedAssemblies()) {
                Trace.TraceInformation("检查引用程序集：" + assemblyName.FullName);
                try {
                    bool? success = CopyAssemblyToUpdateRoot(Assembly.Load(assemblyName));
                    if (!success.HasValue) return null;
                }
                catch (Exception ex) {
                    Trace.TraceError("检查引用程序集失败：" + assemblyName.FullName + "失败，" + ex.ToString());
                    return null;
                }
            }
            return true;
        }
        private void CopyAndStartUpdater() {
            Assembly assembly = Assembly.GetExecutingAssembly();
            if (CopyAssemblyToUpdateRoot(assembly) == null) {
                throw new Exception("未能生成临时辅助更新文件");
            }
            string updaterFilePath = Path.Combine(Context.UpdateTempRoot, Path.GetFileName(assembly.Location));

            StringBuilder sb = new StringBuilder(1024);
            sb.AppendFormat("/startupdate ");
            sb.AppendFormat("/apppath \"{0}\" ", Context.AppPath);
            sb.AppendFormat("/url \"{0}\" ", Context.UpdateDownloadUrl);
            sb.AppendFormat("/infopath \"{0}\" ", Context.UpdateInfoFilePath);

            if (Instance.Context.IsDebug) {
                sb.AppendFormat("/debug {0} ", "true");
            }

            if (!string.IsNullOrWhiteSpace(Instance.Context.UpdateInfo.AppName)) {
                sb.AppendFormat("/appName \"{0}\"", Instance.Context.UpdateInfo.AppName);
            }

            string args = sb.ToString();

            // When the updater is a .dll, it is copied to a .exe name and the .dll copy is
            // deleted, so the file that gets started is the executable copy.
            if (updaterFilePath.EndsWith(".dll", StringComparison.InvariantCultureIgnoreCase) && File.Exists(updaterFilePath)) {
                string updaterExePath = updaterFilePath.Replace(".dll", ".exe");
                File.Copy(updaterFilePath, updaterExePath, true);
                File.Delete(updaterFilePath);
                updaterFilePath = updaterExePath;
            }

            Instance.Context.DoOutput("启动临时目录自动更新进程, 路径:" + updaterFilePath + ", 参数:" + args);

            var wi = WindowsIdentity.GetCurrent();
            var wp = new WindowsPrincipal(wi);
            // The three trailing flags passed to CmdUtil.Run differ only by whether the current
            // Windows identity is in the Administrators role.
            if (!(wp.IsInRole(WindowsBuiltInRole.Administrator))) {
                CmdUtil.Run(updaterFilePath, args, false, true, true);
            }
            else {
                // 当前为管理员权限时
                CmdUtil.Run(updaterFilePath, args, false, false, false);
            }
        }


        /// <summary>
        /// 更新文件
        /// </summary>
        public void BeginUpdate() {
            // Entry point of the update phase in the launched process; UpdatePreStart is raised on
            // the caller's thread before the worker starts.
            DoUpdatePreStart();
            BackgroundWorker beginUpdateWorker = new BackgroundWorker();
            beginUpdateWorker.WorkerReportsProgress = true;
            beginUpdateWorker.ProgressChanged += beginUpdateWorker_ProgressChanged;
            beginUpdateWorker.DoWork += beginUpdateWorker_DoWork;
            beginUpdateWorker.RunWorkerCompleted += beginUpdateWorker_RunWorkerCompleted;
            beginUpdateWorker.RunWorkerAsync();
        }
        private void beginUpdateWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            // Forwards worker progress as the data-less event; the 0 and 1 values are not passed
            // on.
            DoPackageDownloadProgressChanged();
        }
        private void beginUpdateWorker_DoWork(object sender, DoWorkEventArgs e) {
            try {
                BackgroundWorker worker = sender as BackgroundWorker;
                // Raised on the worker thread, so its handlers run off the UI thread.
                DoUpdateStarting();
                Instance.Context.DoOutput("开始读取更新文件内容!");
                // Reads the manifest that DoUpdateNeeded saved in the checking process.
                Instance.Context.UpdateInfoTextContent = File.ReadAllText(Instance.Context.UpdateInfoFilePath, Encoding.UTF8);

                Instance.Context.UpdateInfo = ReadUpdateInfo(Instance.Context.UpdateInfoTextContent);
                Instance.Context.Packages = Instance.Context.UpdateInfo.Packages;
                var packages = Instance.Context.Packages;

                // 过滤掉已就绪的包：若更新前测试就绪了则省了很多事
                for (int i = packages.Count - 1; i >= 0; i--) {
                    // The loop runs backwards so RemoveAt does not shift items not yet visited; a
                    // package whose installed file already has the listed MD5 is dropped.
                    PackageInfo p = packages[i];
                    if (IsPackageMd5Match(p)) {
                        packages.RemoveAt(i);
                    }
                }

                // 自动优化网络地址：防止文件过大用默认线路无法下载
                if (packages.Count > 0) {
                    // Picks the URL of the package with the smallest listed size for proxy
                    // selection, and ties keep the first. Example: sizes 500, 200, 200 pick the
                    // second package.
                    long min = long.MaxValue;
                    string httpUrl = "";
                    for (int i = 0; i < packages.Count; i++) {
                        if (packages[i].PackageSize < min) {
                            min = packages[i].PackageSize;
                            httpUrl = packages[i].Url;
                        }
                    }
                    ProxyAutoSelector.Instance.AutoSelect(httpUrl);
                }

                Instance.Context.DoOutput("开始下载文件到临时文件夹!");
                Exception packageDownloadException = null;
                // Each package gets up to two attempts, and the error is reset before each one. If
                // the last attempt fails, its exception aborts the remaining packages before
                // anything is copied into the application directory.
                int maxTryCount = 2;
                for (int i = 0; i < packages.Count; i++) {
                    PackageInfo package = packages[i];
                    package.IsDownloading = true;
                    worker.ReportProgress(0);
                    for (int j = 0; j < maxTryCount; j++) {
                        Instance.Context.DoOutput("第" + (j + 1) + "次尝试下载" + package.FileName);
                        packageDownloadException = null;
                        // The AutoResetEvent blocks this worker thread until the completed handler
                        // calls Set in its finally, so downloads run one at a time.
                        using (AutoResetEvent are = new AutoResetEvent(false)) {
                            WebClient newClient = Instance.Context.CreateWebClient();
                            newClient.DownloadProgressChanged += (o, args) => {
                                package.DownloadedSize = args.BytesReceived;
                                package.PackageSize = args.TotalBytesToReceive > 0 ? args.TotalBytesToReceive : package.PackageSize;
                                worker.ReportProgress(1);
                            };
                            newClient.DownloadDataCompleted += (o, args) => {
                                try {
                                    //将下载字节组写入交换目录
                                    byte[] encodedBuff = args.Result;
                                    // CombineWithinRoot throws if dir or the file name would leave
                                    // the temp root.
                                    string cacheRootDir = CombineWithinRoot(Instance.Context.UpdateTempRoot, package.RelativeDir);
                                    if (!Directory.Exists(cacheRootDir)) Directory.CreateDirectory(cacheRootDir);
                                    string packageFilePath = CombineWithinRoot(cacheRootDir, package.FileName);

                                    // 解码
                                    if (package.IsEncoded) {
                                        // Encoded packages are inflated before they are written.
                                        encodedBuff = DecodeData(encodedBuff);
                                    }

                                    File.WriteAllBytes(packageFilePath, encodedBuff);
                                    package.IsDownloaded = true;
                                    package.IsDownloading = false;
                                }
                                catch (Exception ex) {
                                    packageDownloadException = ex;
                                }
                                finally {
                                    are.Set();
                                }
                            };
                            newClient.DownloadDataAsync(new Uri(package.Url));
                            are.WaitOne();
                            if (packageDownloadException == null) {
                                break;
                            }
                        }
                    }
                    if (packageDownloadException != null) {
                        throw packageDownloadException;
                    }
                }

                // Reached only after every remaining package has downloaded; copies overwrite
                // existing files.
                Instance.Context.DoOutput("开始将更新文件拷贝到程序目录!");
                for (int i = 0; i < packages.Count; i++) {
                    PackageInfo package = packages[i];
                    string cacheRootDir = CombineWithinRoot(Instance.Context.UpdateTempRoot, package.RelativeDir.TrimStart('\\'));
                    string cacheFilePath = CombineWithinRoot(cacheRootDir, package.FileName.TrimStart('\\'));
                    string appRootDir = CombineWithinRoot(Instance.Context.ApplicationDirectory, package.RelativeDir.TrimStart('\\'));
                    if (!Directory.Exists(appRootDir)) Directory.CreateDirectory(appRootDir);
                    string appFilePath = CombineWithinRoot(appRootDir, package.FileName.TrimStart('\\'));
                    File.Copy(cacheFilePath, appFilePath, true);
                }


                // The path is tried relative to the application directory first; if no such file
                // exists, the value is used as given. The wait blocks until that process exits.
                if (!string.IsNullOrWhiteSpace(Instance.Context.UpdateInfo.FileExecuteAfterUpdate)) {
                    // 更新程序：为兼容性考虑，兼容绝对和相对路径
                    string fileName = Instance.Context.ApplicationDirectory + @"\" + Instance.Context.UpdateInfo.FileExecuteAfterUpdate;
                    if (!File.Exists(fileName)) {
                        fileName = Instance.Context.UpdateInfo.FileExecuteAfterUpdate;
                    }
                    CmdUtil.Run(fileName, Instance.Context.UpdateInfo.FileExecuteArgsAfterUpdate, false).WaitForExit();
                }
                // 修改程序在控制面板的版本号
                if (Instance.Context.UpdateInfo.IsUpdateAppRegDisplayVersion) {
                    Instance.Context.DoOutput("开始修改程序在注册表中显示的版本号...");
                    AppWizard.ChangeAppDisplayVersion(Instance.Context.UpdateInfo.AppRegDisplayName, Instance.Context.UpdateInfo.AppVersion);
                }
                // Read by beginUpdateWorker_RunWorkerCompleted to pick the message.
                Instance.Context.BeginUpdateSuccess = true;
            }
            catch (Exception ex) {
                Instance.Context.BeginUpdateSuccess = false;
                Instance.Context.BeginUpdateException = ex;
            }
        }

        /// <summary>
        /// True only when the installed file's MD5 equals package.Md5 ignoring case; any exception,
        /// such as a missing file, gives false, so the package is downloaded.
        /// </summary>
        private bool IsPackageMd5Match(PackageInfo package) {
            string appRootDir = Path.Combine(Instance.Context.ApplicationDirectory, package.RelativeDir.TrimStart('\\'));
            string appFilePath = Path.Combine(appRootDir, package.FileName.TrimStart('\\'));
            try {
                string fileMd5 = Md5Util.CalcFile(appFilePath, true);
                return fileMd5.Equals(package.Md5, StringComparison.InvariantCultureIgnoreCase);
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Shows a failure or completion message, then raises UpdateFinished in either case.
        /// </summary>
        private void beginUpdateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (!Instance.Context.BeginUpdateSuccess) {
                Exception ex = Instance.Context.BeginUpdateException;
                Instance.Context.DoOutput("开始更新DoWork异常：", ex);
                //ex.Message包含"正由另一进程使用"
                if (ex.Message.Contains("正由另一进程使用")) {
                    MsgBox.Show("自动更新失败(code:file occupation)，请重启电脑再尝试！", Instance.Context.UpdateInfo.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else {
                    MsgBox.Show("自动更新失败，请重启电脑再尝试！" + ex.Message, Instance.Context.UpdateInfo.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else {
                string completeTip = Instance.Context.UpdateInfo.UpdateCompleteTip;
                if (!string.IsNullOrWhiteSpace(completeTip)) {
                    MsgBox.Show(completeTip, Instance.Context.UpdateInfo.AppName);
                }
            }
            DoUpdateFinished();
        }

        /// <summary>
        /// Inflates the whole buffer with DeflateHelper and returns the result as an array.
        /// </summary>
        private static byte[] DecodeData(byte[] data) {
            return new DeflateHelper().Decompress(new MemoryStream(data)).ToArray();
        }

        /// <summary>
        /// Resolves relativePath under root and throws IOException if the result leaves it; an
        /// empty root means the current directory. Example: root "C:\Tmp" with "a\b.dll" gives
        /// "C:\Tmp\a\b.dll", while "..\x" gives "C:\x" and throws. The trailing separator on
        /// rootPrefix stops "C:\TmpOther" from matching.
        /// </summary>
        private static string CombineWithinRoot(string root, string relativePath) {
            string rootPath = Path.GetFullPath(string.IsNullOrEmpty(root) ? "." : root);
            string rootPrefix = rootPath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? rootPath : rootPath + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(rootPrefix + (relativePath ?? ""));
            if (!fullPath.Equals(rootPath, StringComparison.OrdinalIgnoreCase) &&
                !fullPath.StartsWith(rootPrefix, StringComparison.OrdinalIgnoreCase)) {
                throw new IOException("路径超出目录范围：" + relativePath);
            }
            return fullPath;
        }
    }
}
