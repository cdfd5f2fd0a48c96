/*
 * Runs the check and repair workflow for packages and reports progress through four events. Check
 * evaluates each package's conditions in order, then adjusts the PDF plugin entry. FixPackage
 * starts a background thread per package. A download solution fetches or reuses the installer and
 * verifies its MD5. It then waits on a one-slot semaphore so installs run one at a time, runs the
 * before-actions, uninstalls old copies, installs and re-checks. A visit solution only opens its
 * URL under the same semaphore. Events are raised on whichever thread does the work.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.IO;
using System.Drawing;
using VALVITIX.EnvAssist.Definitions;
using VALVITIX.Utils;
using VALVITIX.EnvAssist.Definitions.Solutions;
using VALVITIX.EnvAssist.Controls;
using VALVITIX.Network;
using VALVITIX.Windows;
using VALVITIX.Windows.Dialogs;
using VALVITIX.AppSettings;


namespace VALVITIX.EnvAssist.Forms
{
    public class MainBusiness
    {
        #region 事件

        /// <summary>
        /// 修复状态发生变化时触发此事件
        /// </summary>
        public event EventHandler<FixStateChangedEventArgs> FixStateChanged;
        /// <summary>
        /// 检查状态发生变化时触发此事件
        /// </summary>
        public event EventHandler<CheckStateChangedEventArgs> CheckStateChanged;
        /// <summary>
        /// 错误包数量发送变化时触发此事件
        /// </summary>
        public event EventHandler<ErrorPackagesCountChangedEventArgs> ErrorPackagesCountChanged;
        /// <summary>
        /// 环境检测项数据状态发生变化时触发此事件
        /// </summary>
        public event EventHandler<PackageControlItemStateChangedEventArgs> PackageControlItemStateChanged;

        #endregion

        #region 检测

        /// <summary>
        /// 执行检测
        /// </summary>
        public void Check(List<PackageInfo> packages)
        {
            try
            {
                // Before a package's conditions run, a Checking event is raised with the package's
                // index and the total, for example index 2 of 5.
                for (int i = 0; i < packages.Count; i++)
                {
                    PackageInfo package = packages[i];

                    PostCheckStateChanged(new CheckStateChangedEventArgs(PackageCheckState.Checking, package, i, packages.Count));
                    //是否安装了此包
                    package.IsInstalled = package.InstallConditions.IsMatch();
                    package.IsVersionMatch = package.VersionConditions.IsMatch();
                    package.IsIntegrityMatch = package.IntegrityConditions.IsMatch();
                }

                // Runs after every package has been evaluated, so the flags it forces overwrite
                // whatever the conditions produced for the plugin.
                HandleOffice2007Plugin(packages);

                // Complete reports count of count, for example 5 of 5, with no current package.
                PostCheckStateChanged(new CheckStateChangedEventArgs(PackageCheckState.Complete, null, packages.Count, packages.Count));
            }
            catch (Exception)
            {
                // Any exception stops the remaining packages, which keep their earlier flags, and
                // Error is raised with the full count.
                PostCheckStateChanged(new CheckStateChangedEventArgs(PackageCheckState.Error, null, packages.Count, packages.Count));
            }
        }

        private void HandleOffice2007Plugin(List<PackageInfo> packages)
        {
            // Found by a case-insensitive name match on the plugin title; only the first match is
            // adjusted.
            PackageInfo office2007Plugin = packages.Find(m => m.Name.ToLower().Contains("微软Office PDF插件".ToLower()));
            if (office2007Plugin != null)
            {
                // The version comes from a shared in-memory store and defaults to empty, so an
                // unknown version takes the hidden path.
                String officeVer = MemoryConfigStorage.Instance.GetValue<String>("OFFICE_VER", String.Empty);
                if (officeVer == "2007")
                {
                    office2007Plugin.Show();
                }
                else
                {
                    // For any other version the plugin is marked fully matched and hidden, so
                    // IsMatched reports it as healthy.
                    office2007Plugin.IsInstalled = true;
                    office2007Plugin.IsIntegrityMatch = true;
                    office2007Plugin.IsVersionMatch = true;
                    office2007Plugin.Hide();
                }
            }
        }

        #endregion

        #region 修复

        /// <summary>
        /// With a single slot, only one install or URL visit runs at a time across all packages.
        /// Downloads are not limited by it.
        /// </summary>
        private Semaphore installSemaphore = new Semaphore(1, 1);
        /// <summary>
        /// One downloader instance is shared by every repair thread.
        /// </summary>
        private SimpleFileDownloader _downloader = new SimpleFileDownloader();
        /// <summary>
        /// 修复一个包
        /// </summary>
        /// <param name="packageControl">包对应的控件，用于状态展示及刷新</param>
        public void FixPackage(PackageInfo packageInfo, Control packageControl)
        {
            // A package already being repaired is ignored rather than started a second time.
            if (packageInfo.IsRunning)
            {
                return;
            }
            if (packageInfo.Solutions == null || packageInfo.Solutions.Count == 0)
            {
                return;
            }

            // Set before the worker thread starts, so a second call made in the meantime returns
            // early.
            packageInfo.IsRunning = true;

            // Only the first solution is used, and its Type selects the download path or the visit
            // path.
            if (packageInfo.Solutions[0].Type == SolutionType.Download)
            {
                packageInfo.ThreadObj = ThreadUtil.Run(() =>
                {
                    String fileName = String.Empty;
                    // Records whether this thread holds the install slot, so the cleanup at the
                    // end releases only a slot it took.
                    bool semaphoreAcquired = false;
                    try
                    {
                        PostFixStateChanged(new FixStateChangedEventArgs(PackageFixState.Downloading, packageControl, packageInfo,0));

                        DownloadSolution solution = packageInfo.Solutions[0] as DownloadSolution;

                        String currentDir = GlobalContexts.DOWNLOAD_FILE_DIR;

                        fileName = solution.FileName;
                        if (string.IsNullOrEmpty(fileName))
                        {
                            // Without a configured name, the file name is taken from the download
                            // URL.
                            fileName = solution.GetFileNameFromUrl();
                        }

                        if (!Directory.Exists(currentDir))
                        {
                            Directory.CreateDirectory(currentDir);
                        }

                        // This is plain concatenation, so DOWNLOAD_FILE_DIR must end with a
                        // directory separator.
                        fileName = currentDir + fileName;

                        bool needDownload = true;
                        // An existing file is reused only when an MD5 is configured and matches.
                        // Otherwise it is deleted, or replaced by a new name, and fetched again.
                        if (File.Exists(fileName))
                        {
                            if (string.IsNullOrWhiteSpace(solution.Md5)) // 不进行md5校验，则为增量文件下载，在客户端有下载缓存校验控制，不会重复下载
                            {
                                try
                                {
                                    File.Delete(fileName);
                                }
                                catch (Exception)
                                {
                                    // If the old file cannot be deleted, the download goes to a
                                    // numbered sibling name instead.
                                    DeletePossibleTempFilesAndCreateNewFileName(ref fileName);
                                }
                            }
                            else // 进行md5校验
                            {
                                PostFixStateChanged(new FixStateChangedEventArgs(PackageFixState.Md5Checking, packageControl, packageInfo, 1));
                                String md5 = Md5Util.CalcFile(fileName, false);
                                // The comparison ignores case, so upper- and lower-case hex
                                // digests both match.
                                if (!solution.Md5.Equals(md5, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    try
                                    {
                                        File.Delete(fileName);
                                    }
                                    catch (Exception)
                                    {
                                        DeletePossibleTempFilesAndCreateNewFileName(ref fileName);
                                    }
                                }
                                else
                                {
                                    // A matching cached file skips the download but still goes
                                    // through the uninstall and install steps.
                                    needDownload = false;
                                }
                            }
                        }

                        if (needDownload)
                        {
                            PostFixStateChanged(new FixStateChangedEventArgs(PackageFixState.Download, packageControl, packageInfo, 1));

                            // Each progress callback raises Downloading with the current and total
                            // counts.
                            _downloader.DownloadFile(packageInfo.Solutions[0].Url, fileName, (cur, total) =>
                                {
                                    PostFixStateChanged(new FixStateChangedEventArgs(PackageFixState.Downloading, packageControl, packageInfo, cur, total));
                                });

                            if (!string.IsNullOrWhiteSpace(solution.Md5))
                            {
                                PostFixStateChanged(new FixStateChangedEventArgs(PackageFixState.Md5Checking, packageControl, packageInfo, 1));
                                String downloadedMd5 = Md5Util.CalcFile(fileName, false);
                                if (!solution.Md5.Equals(downloadedMd5, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // The catch below matches this message and then deletes the
                                    // bad file.
                                    throw new Exception("md5校验失败");
                                }
                            }
                        }

                        // 进行安装/下一个软件的修复操作
                        PostFixStateChanged(new FixStateChangedEventArgs(PackageFixState.WaittingForInstall, packageControl, packageInfo, 1));

                        // 排队逐一的进行安装
                        installSemaphore.WaitOne();
                        // Set right after WaitOne returns, so an exception thrown earlier never
                        // releases a slot this thread does not own.
                        semaphoreAcquired = true;
                        // 执行相关安装前事件
                        if (solution.BeforeActions.Count > 0)
                        {
                            foreach (var action in solution.BeforeActions)
                            {
                                try
                                {
                                    // A WaitMaxSec of 0 waits without limit. Otherwise it caps the
                                    // wait, so 30 waits at most 30000 ms, and the action keeps
                                    // running after that.
                                    if (action.WaitMaxSec == 0)
                                    {
                                        Process.Start(action.FileName, action.Arguments).WaitForExit();
                                    }
                                    else
                                    {
                                        Process.Start(action.FileName, action.Arguments).WaitForExit(1000 * action.WaitMaxSec);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failing before-action is only written to the console and
                                    // does not stop the install.
                                    Console.WriteLine(ex.Message);
                                }
                            }
                        }

                        //执行卸载操作(方便用户)
                        PostFixStateChanged(new FixStateChangedEventArgs(PackageFixState.UnInstalling, packageControl, packageInfo,1));
                        foreach (var action in solution.UninstallActions)
                        {
                            // Each application that FindApps returns for the action's name is
                            // uninstalled in turn before the new installer runs.
                            List<AppWizard.AppInstallInfo> applist = AppWizard.FindApps(action.AppName);
                            foreach (var app in applist)
                            {
                                try
                                {
                                    List<string> pathAndarg = null;
                                    string cmd = null;
                                    // The quiet uninstall command is preferred, and an application
                                    // with neither command is skipped.
                                    if (!string.IsNullOrWhiteSpace(app.QuietUninstallString))
                                    {
                                        cmd = app.QuietUninstallString;
                                        pathAndarg = CommandLineParser.ParsePathAndArgument(cmd);

                                    }
                                    else if (!string.IsNullOrWhiteSpace(app.UninstallString))
                                    {
                                        cmd = app.UninstallString;
                                        pathAndarg = CommandLineParser.ParsePathAndArgument(cmd);
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                    // MSI entries become a quiet msiexec uninstall, so
                                    // "MsiExec.exe /I{GUID}" turns into msiexec.exe with "/qb
                                    // /uninstall {GUID}".
                                    if (pathAndarg[0].Contains("msiexec", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        // The product code is what is left of the arguments.
                                        pathAndarg[1] = pathAndarg[1].ReplaceIgnoreCase("/i", "");
                                        pathAndarg[1] = pathAndarg[1].ReplaceIgnoreCase("/x", "");
                                        pathAndarg[1] = "/qb /uninstall " + pathAndarg[1].Trim();
                                        pathAndarg[0] = "msiexec.exe";
                                    }
                                    // Runs directly when already elevated, otherwise through an
                                    // elevation request. Either way, this thread waits for the
                                    // uninstaller to exit.
                                    if (GlobalContexts.IsRunInAdmin)
                                    {
                                        ProcessUtil.Run(pathAndarg[0], pathAndarg[1], shell: false, useOutPut: true).WaitForExit();
                                    }
                                    else
                                    {
                                        ProcessUtil.RunAsAdmin(pathAndarg[0], pathAndarg[1]).WaitForExit();
                                    }

                                }
                                catch (Exception)
                                {
                                // A failed uninstall moves on to the next application instead of
                                // stopping the repair.
                                continue;
                                }
                            }
                        }

                        PostFixStateChanged(new FixStateChangedEventArgs(PackageFixState.Installing, packageControl, packageInfo, 1));

                        
                        // Starts the installer with the solution's arguments and blocks until it
                        // exits. The exit code is not examined; the re-check below decides the
                        // outcome.
                        using (Process p = new Process())
                        {
                            p.StartInfo.FileName = fileName;
                            p.StartInfo.Arguments = solution.Arguments;
                            p.Start();
                            p.WaitForExit();
                        }

                        // 更新包状态
                        packageInfo.IsInstalled = packageInfo.InstallConditions.IsMatch();
                        // Re-evaluated after the installer exits, so the package reflects the
                        // machine's new state whatever the outcome.
                        packageInfo.IsVersionMatch = packageInfo.VersionConditions.IsMatch();
                        packageInfo.IsIntegrityMatch = packageInfo.IntegrityConditions.IsMatch();

                        // 只有完全匹配情况下，修复成功，否则都认为是修复失败
                        if (packageInfo.IsMatched())
                        {
                            PostPackageInfoControlItemStateChanged(new PackageControlItemStateChangedEventArgs(packageInfo, packageControl));
                            PostFixStateChanged(new FixStateChangedEventArgs(PackageFixState.Completed, packageControl, packageInfo, 1));
                            // Climbs three parents from the package control to the container whose
                            // failing-package count is refreshed, so the control must sit exactly
                            // that deep.
                            Control top = packageControl.Parent.Parent.Parent;
                            PostErrorPackagesCountChanged(new ErrorPackagesCountChangedEventArgs(top));
                        }
                        else
                        {
                            PostPackageInfoControlItemStateChanged(new PackageControlItemStateChangedEventArgs(packageInfo, packageControl));
                            PostFixStateChanged(new FixStateChangedEventArgs(PackageFixState.Error, packageControl, packageInfo, 1));
                            GlobalContexts.Logger.Info($"安装操作被用户取消：{packageInfo.Name},IsInstalled:{packageInfo.IsInstalled},IsVersionMatch:{packageInfo.IsVersionMatch},IsIntegrityMatch:{packageInfo.IsIntegrityMatch}");
                            // Thrown so the shared catch below records the failure on the control
                            // and logs it. Error is raised again there.
                            throw new Exception("安装操作被取消");
                        }
                    }
                    catch (Exception ex)
                    {
                        // A control that implements IErrorInfo receives a three-line failure text
                        // built from the exception message.
                        IErrorInfo info = packageControl as IErrorInfo;
                        if (info != null)
                        {
                            StringBuilder sbError = new StringBuilder();
                            sbError.Append("状态：修复失败\r\n");
                            sbError.Append("原因：" + ex.Message + "\r\n");
                            sbError.Append("解决：请尝试关闭杀毒软件后，重新修复！");
                            info.ErrorInfo = new Exception(sbError.ToString());
                        }
                        GlobalContexts.Logger.Error(packageInfo.Name + "修复异常",ex);
                        // The downloaded file is deleted only after a failed MD5 check or the
                        // other matched message, so the next attempt downloads it again.
                        if (ex.Message.Contains("有效应用程序") || ex.Message.Contains("md5校验失败"))
                        {
                            try
                            {
                                File.Delete(fileName);
                            }
                            catch
                            {

                            }
                        }
                        // Guarded so that a failing subscriber cannot stop the semaphore release
                        // and flag reset below.
                        try
                        {
                            PostFixStateChanged(new FixStateChangedEventArgs(PackageFixState.Error, packageControl, packageInfo,0));
                        }
                        catch (Exception)
                        {
                        }
                    }
                    try
                    {
                        // Released only if this thread took the slot; an extra Release on a
                        // one-slot semaphore throws.
                        if (semaphoreAcquired)
                        {
                            installSemaphore.Release();
                        }
                    }
                    catch { }
                    // Cleared last, after the slot is freed, so the package can be repaired again.
                    packageInfo.IsRunning = false;
                    packageInfo.ThreadObj = null;
                });
            }
            else if (packageInfo.Solutions[0].Type == SolutionType.Visit)
            {
                packageInfo.ThreadObj = ThreadUtil.Run(() =>
                {
                    // Visits also queue on the install slot, and the finally always releases it
                    // and clears IsRunning.
                    installSemaphore.WaitOne();
                    try
                    {
                        Process.Start(packageInfo.Solutions[0].Url);
                    }
                    finally
                    {
                        packageInfo.IsRunning = false;
                        installSemaphore.Release();
                    }
                });
            }
        }

        /// <summary>
        /// Tries name0 to name9 beside the original, so setup.exe gives setup0.exe, setup1.exe and
        /// so on. An existing candidate is deleted if possible and then skipped, and the first free
        /// name becomes the target. If all ten names exist, the original name is kept.
        /// </summary>
        private void DeletePossibleTempFilesAndCreateNewFileName(ref String file)
        {
            String dir = Path.GetDirectoryName(file);
            String filename = Path.GetFileNameWithoutExtension(file);
            String ext = Path.GetExtension(file);
            for (int i = 0; i < 10; i++)
            {
                String newName = Path.Combine(dir, filename + i + ext);
                if (File.Exists(newName))
                {
                    try
                    {
                        File.Delete(newName);
                    }
                    catch (Exception)
                    {
                    }
                    continue;
                }
                file = newName;
                break;
            }
        }

        #endregion 修复

        #region 触发事件处理

        /// <summary>
        /// 修复状态发生变化
        /// </summary>
        private void PostFixStateChanged(FixStateChangedEventArgs args)
        {
            // Handlers run synchronously on the caller's thread, often a worker thread, so a
            // handler that updates controls must marshal to the UI thread.
            if (FixStateChanged != null)
            {
                FixStateChanged.Invoke(this, args);
            }
        }

        /// <summary>
        /// 检查状态发生变化
        /// </summary>
        private void PostCheckStateChanged(CheckStateChangedEventArgs args)
        {
            // Same as the other raisers: an exception from a handler propagates to the code that
            // posted the event.
            if (CheckStateChanged != null)
            {
                CheckStateChanged.Invoke(this, args);
            }
        }

        /// <summary>
        /// 修复时：包的错误数量发送变化
        /// </summary>
        private void PostErrorPackagesCountChanged(ErrorPackagesCountChangedEventArgs args)
        {
            if (ErrorPackagesCountChanged != null)
            {
                ErrorPackagesCountChanged.Invoke(this, args);
            }
        }

        /// <summary>
        /// 检查/修复时：包检测项的数据状态发生变化
        /// </summary>
        private void PostPackageInfoControlItemStateChanged(PackageControlItemStateChangedEventArgs args)
        {
            if (PackageControlItemStateChanged != null)
            {
                PackageControlItemStateChanged.Invoke(this, args);
            }
        }

        #endregion


        /// <summary>
        /// Shows a popup menu of the toolbox programs under the given control. Each item launches
        /// its program with runArgs.
        /// </summary>
        public void ShowToolboxContextMenuStrip(Control button,string runArgs="")
        {
            Control owner = button;
            CommonToolsManager manager = CommonToolsManager.GetCommonToolsManager();
            Dictionary<string, string> tools = manager.GetCommonTools();

            if (tools.Count == 0)
            {
                MsgBoxEx.Warning("工具箱丢失，请重新安装环境检测工具！");
            }
            else
            {
                ContextMenuStrip cms = new ContextMenuStrip();
                foreach (var tool in tools)
                {
                    // Each item captures its own tool entry, so a click starts the program paired
                    // with that label.
                    cms.Items.Add(tool.Key, null, (o, args) =>
                    {
                        try
                        {
                            Process.Start(tool.Value, runArgs);
                        }
                        catch (Exception ex)
                        {
                            // A launch the user cancels is ignored silently. Any other failure
                            // shows the tool name and the error message.
                            if (ex.Message.Contains("操作已被用户取消")) return;
                            MsgBoxEx.Error(String.Format("打开[{0}]失败，{1}", tool.Key, ex.Message));
                        }
                    });
                }

                // The menu is released once it has closed and its click has run.
                cms.Closed += (o, args) => owner.BeginInvoke(new Action(cms.Dispose));
                cms.Visible = true;
                // Anchored at the control's bottom-left corner, so the menu drops down directly
                // below it.
                Point p = new Point(0, owner.Height);
                cms.Show(owner, p);
            }
        }
    }
}
