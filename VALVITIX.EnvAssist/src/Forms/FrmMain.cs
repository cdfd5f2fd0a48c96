/*
 * Main window of a runtime-environment assistant, built for the role and region given at startup.
 * The constructor reads the server config, keeps only the startup region's roles, and either shows
 * every role tab or shows one tab and starts its check at once. A role switch goes through
 * DoSwitch, which stops the current role's check and installs, records the new tab and click
 * handler, and passes DoCheck to RunTaskThread. MainBusiness reports progress through four events,
 * and every UI change goes through RunTaskInvoke. The work is shown in panelContent, which holds a
 * checking view or a result view, one at a time. A "recheck" text arriving by WM_COPYDATA replays
 * the last role click.
 */
namespace VALVITIX.EnvAssist.Forms
{
    using Definitions;
    using Definitions.Regions;
    using Definitions.Roles;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using Utils;
    using Windows.Controls;
    using Windows.Dialogs;
    using Windows.Forms;
    public class FrmMain : FrmStyleBase
    {
        /// <summary>
        /// Maps each role to its tab button. Full maps to null, which the constructor reads as
        /// "show all tabs and start no check".
        /// </summary>
        private Dictionary<RoleType, XmPictureButton> roleButtonMappings = null;
        /// <summary>
        /// Has no Full entry, so only roles that own a tab button have a click handler to replay.
        /// </summary>
        private Dictionary<RoleType, EventHandler> roleButtonClickMappings = null;
        /// <summary>
        /// The four non-null buttons from roleButtonMappings, used for visibility and for the
        /// pushed highlight.
        /// </summary>
        private XmPictureButton[] tabButtons = null;
        private RoleType roleType;
        private RegionType regionType;
        private ConfigStorage configStorage = new ConfigStorage();
        /// <summary>
        /// Read once in the constructor. Its Roles list is replaced with the startup region's
        /// roles, so every later role lookup only sees that region.
        /// </summary>
        private ConfigInfo configInfo = null;
        /// <summary>
        /// Role whose packages are being checked or installed. It stays null until the first
        /// DoSwitch, and closing the form is refused while its IsChecking is set.
        /// </summary>
        private RoleInfo currentRole = null;
        /// <summary>
        /// Click handler of the last role switched to. The result view's recheck action and the
        /// "recheck" message both replay it. It is null until a switch happens.
        /// </summary>
        EventHandler currentClickEvent = null;
        XmPictureButton currentTabButton = null;
        /// <summary>
        /// Runs checks and fixes and reports back only through the four events subscribed in the
        /// constructor.
        /// </summary>
        MainBusiness _mainBusiness = new MainBusiness();

        /// <summary>
        /// Native call used by BringWindowToFront when the form loads.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        public FrmMain(StartupArgument args)
        {
            InitializeComponent();
            Load += FrmMain_Load;

            AntiTitlePanelTwinkle(true);
            roleType = args.Role;
            regionType = args.Region;

            MaximizeBoxVisible = true;
            MinimizeBoxVisible = true;
            CloseBoxVisible = true;

            this.Text = GlobalContexts.AppName;

            BindMoveWindowEvents(flowLayoutPanel1, pictureBoxLogo);
            this.EnableShadow();

            _mainBusiness.FixStateChanged += _mainBusiness_FixStateChanged;
            _mainBusiness.CheckStateChanged += _mainBusiness_CheckStateChanged;
            _mainBusiness.ErrorPackagesCountChanged += SetErrorPackageCountChangeHandler;
            _mainBusiness.PackageControlItemStateChanged += UpdatePackageControlItemState;

            linkLabelAppVersion.Text = "程序版本：" + Assembly.GetEntryAssembly().GetName().Version.ToString(4);
            if (GlobalContexts.IsShanXiVersion)
            {
                linkLabelAppVersion.Text += "(sx)";
            }

            xmPictureButtonRegionVersion.ControlText = "【{0}】".FormatWith(args.Region);

            Windows.Forms.SplashFormHelper.SetTip("正在加载服务器配置...");
            // Any failure here (unreadable config, or no entry for the startup region) closes the
            // splash, logs, shows an error and exits the process. The constructor therefore never
            // goes on with a null configInfo.
            try
            {
                configInfo = configStorage.Read();

                // Find gives null when the config has no region of this type, and the throw below
                // sends that case to the catch block.
                var regionConfig = configInfo.Regions.Find(m => m.Type == args.Region);

                if (regionConfig == null) throw new Exception("不存在配置项：" + args.Region);

                // Later lookups by role type search only these roles.
                configInfo.Roles = regionConfig.Roles;

                lblName.Text = regionConfig.Description;
            }
            catch (Exception ex)
            {
                SplashFormHelper.CloseSplash();
                GlobalContexts.Logger.Error("配置信息读取失败", ex);
                MsgBoxEx.Error("服务器异常，请稍后重试！", ex);
                Environment.Exit(0);
            }

            Windows.Forms.SplashFormHelper.SetTip("正在初始化UI...");
            InitMappings();

            #region 设定最后登录平台状态

            // Finds the startup role's entry. For Full, whose button is null, every tab is shown
            // and no check starts. For any other role, all tabs are hidden except its own, and its
            // click handler is invoked, which runs DoSwitch and starts a check. If no entry
            // matches, the designer's visibility stays.
            foreach (var item in roleButtonMappings)
            {
                if (roleType == item.Key)
                {
                    var tabButton = item.Value;

                    #region 进行按钮可见性控制
                    #region 完整版

                    if (tabButton == null)
                    {
                        for (int i = 0; i < tabButtons.Length; i++)
                        {
                            tabButtons[i].Visible = true;
                        }
                    }

                    #endregion
                    #region 单版-当前

                    else
                    {
                        for (int i = 0; i < tabButtons.Length; i++)
                        {
                            tabButtons[i].Visible = false;
                        }

                        tabButton.Visible = true;

                        roleButtonClickMappings[item.Key].Invoke(tabButton, EventArgs.Empty);
                    }
                    #endregion
                    #endregion
                    break;
                }
            }

            // The first id of the startup role and region is stored as the last used role and
            // region.
            VALVITIX.AppSettings.UserConfigStorage.Instance.SetValue("lastRole", roleType.Ids[0]);
            VALVITIX.AppSettings.UserConfigStorage.Instance.SetValue("lastRegion", regionType.Ids[0]);
            Windows.Forms.XmActivationWindow.ActivateWindow(Handle);

            #endregion

            SplashFormHelper.CloseSplash();

            BindHiddeFunctionTrigger();

            // Runs FrmMain_Resize once through the Resize event, so the content height and
            // right-aligned controls fit the initial size.
            OnResize(EventArgs.Empty);
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            BringWindowToFront();
        }

        /// <summary>
        /// 绑定隐藏功能触发器
        /// </summary>
        void BindHiddeFunctionTrigger()
        {
            // The trigger on the company label makes every control in the tab strip visible again,
            // which undoes the single-role hiding done in the constructor.
            var hiddenFunctionTrigger = new HiddenFunctionTrigger();
            hiddenFunctionTrigger.Bind(linkLabelCompany);
            hiddenFunctionTrigger.Triggered += (o, e) =>
            {
                for (int i = 0; i < flowLayoutPanel1.Controls.Count; i++)
                {
                    flowLayoutPanel1.Controls[i].Visible = true;
                }
            };

            // The trigger on the region description label calls UnlockFile before opening the
            // version switcher dialog.
            var versionSwitcherTrigger = new HiddenFunctionTrigger();
            versionSwitcherTrigger.Bind(lblName);
            versionSwitcherTrigger.Triggered += (o, e) =>
            {
                GlobalContexts.UnlockFile();

                GlobalContexts.ShowVersionSwitcherDialog(null);
            };
        }

        /// <summary>
        /// 使窗体置于最前
        /// </summary>
        public void BringWindowToFront()
        {
            SetForegroundWindow(this.Handle);
        }

        /// <summary>
        /// 初始化映射关系
        /// </summary>
        void InitMappings()
        {
            roleButtonMappings = new Dictionary<RoleType, XmPictureButton>() {
                {RoleType.Full, null},
                {RoleType.Agency, transPanelAgency},
                {RoleType.Bidder, transPanelBidder},
                {RoleType.Pro, transPanelPro},
                {RoleType.Inviter, xmPictureButtonInviter}
            };

            // Drops the null Full entry, leaving the Agency, Bidder, Pro and Inviter buttons.
            tabButtons = roleButtonMappings.Select(s => s.Value).ToList().FindAll(m => m != null).ToArray();

            roleButtonClickMappings = new Dictionary<RoleType, EventHandler>(){
                {RoleType.Agency, transPanelAgency_Click},
                {RoleType.Bidder, transPanelBidder_Click},
                {RoleType.Pro, transPanelPro_Click},
                {RoleType.Inviter, xmPictureButtonInviter_Click},
            };
        }

        /// <summary>
        /// Closing is refused while a check runs. Otherwise the user must confirm, and confirming
        /// ends the whole process through Environment.Exit instead of only closing the form.
        /// </summary>
        void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (currentRole != null && currentRole.IsChecking)
            {
                MsgBoxEx.Warning("正在检测中，请检测完成后再退出！");
                e.Cancel = true;
            }
            else if (MsgBoxEx.Confirm("确定要退出" + this.Text + "?", MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
            else
            {

                Environment.Exit(0);
            }
        }

        void transPanelAgency_Click(object sender, EventArgs e)
        {
            DoSwitch(RoleType.Agency);
        }

        void transPanelBidder_Click(object sender, EventArgs e)
        {
            DoSwitch(RoleType.Bidder);
        }

        void transPanelPro_Click(object sender, EventArgs e)
        {
            DoSwitch(RoleType.Pro);
        }

        void xmPictureButtonInviter_Click(object sender, EventArgs e)
        {
            DoSwitch(RoleType.Inviter);
        }

        /// <summary>
        /// 执行角色切换
        /// </summary>
        /// <param name="roleType"></param>
        void DoSwitch(RoleType roleType)
        {
            // Clicking the shown role again while it is still checking or installing is ignored.
            if (currentRole != null && currentRole.Type == roleType && (currentRole.IsChecking || currentRole.IsInstalling)) return;

            if (currentRole != null)
            {
                // IsChecking is raised before the prompt, so closing the window is refused while
                // the question is open. It goes back to its old value if the user answers No.
                bool wasChecking = currentRole.IsChecking;
                currentRole.IsChecking = true;
                // The question is only asked when switching to a different role. Clicking the same
                // idle role starts a recheck without asking.
                if (currentRole.Type != roleType)
                {
                    if (MsgBoxEx.Question("是否开始检测{0}环境?".FormatWith(roleType.Name), MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        currentRole.IsChecking = wasChecking;
                        return;
                    }
                }

                // The running check is aborted so its progress events stop before another role's
                // check starts.
                if (currentRole.CheckingThreadObj != null)
                {
                    currentRole.CheckingThreadObj.Abort();
                    currentRole.IsChecking = false;
                }

                // Each running package thread is aborted, and any exception from that is
                // swallowed. IsRunning is reset whether or not the abort succeeded, so DoFix and
                // single installs see the package as idle.
                for (int i = 0; i < currentRole.Packages.Count; i++)
                {
                    try
                    {
                        if (currentRole.Packages[i].IsRunning)
                        {
                            currentRole.Packages[i].ThreadObj.Abort();
                        }
                    }
                    catch (Exception) { }

                    currentRole.Packages[i].IsRunning = false;
                }
                currentRole.IsInstalling = false;
            }

            // The target tab and click handler are recorded once the switch goes ahead, so a later
            // "recheck" re-runs the role that is shown.
            currentTabButton = roleButtonMappings[roleType];

            currentClickEvent = roleButtonClickMappings[roleType];

            SwitchTabButton(currentTabButton);
            // From here on, currentRole refers to the target role's entry in the startup region's
            // list.
            currentRole = configInfo.Roles.Find(m => m.Type == roleType);

            currentRole.IsChecking = true;
            // The value returned by RunTaskThread is stored so a later switch can abort this
            // check.
            currentRole.CheckingThreadObj = RunTaskThread(DoCheck);
        }

        /// <summary>
        /// 切换当前激活的TAB按钮
        /// </summary>
        /// <param name="activeTab">激活的标签页</param>
        void SwitchTabButton(XmPictureButton activeTab)
        {
            // All tabs are released first, so only activeTab ends up pushed.
            foreach (var tabButton in tabButtons)
            {
                tabButton.Pushed = false;
            }
            activeTab.Pushed = true;
        }

        /// <summary>
        /// 开始检测
        /// </summary>
        void DoCheck()
        {
            // Both values are cleared at the start of each check.
            VALVITIX.AppSettings.MemoryConfigStorage.Instance.SetValue("OFFICE_TIP", null);
            VALVITIX.AppSettings.MemoryConfigStorage.Instance.SetValue("OFFICE_VER", null);

            // The checking view is put in panelContent with progress at 0.1 before Check starts,
            // so CheckStateChanged always finds a CheckingControl at index 0.
            RunTaskInvoke(() =>
            {
                ShowControl<Controls.CheckingControl>();
                var control = GetControl<Controls.CheckingControl>();
                control.ChangeProgress(0.1F);
            });

            // IsChecking is cleared only after Check returns.
            _mainBusiness.Check(currentRole.Packages);

            currentRole.IsChecking = false;
        }

        void SetErrorPackageCountChangeHandler(object sender, ErrorPackagesCountChangedEventArgs args)
        {
            // The error count is recomputed from currentRole's packages as the number whose
            // IsMatched is false; no count is taken from the event.
            var resultControl = args.ResultControl as Controls.CheckResultControl;
            RunTaskInvoke(() =>
            {
                resultControl.SetErrorPackageCount(currentRole.Packages.FindAll(m => !m.IsMatched()).Count);
            });
        }

        /// <summary>
        /// 检测状态变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _mainBusiness_CheckStateChanged(object sender, CheckStateChangedEventArgs e)
        {
            // Each event updates the checking view's progress. On Complete the result view
            // replaces it, and otherwise the name of the package being checked is shown.
            RunTaskInvoke(() =>
            {
                var control = GetControl<Controls.CheckingControl>();
                control.ChangeProgress(e.GetPercent());

                //检测完成
                if (e.PackageState == PackageCheckState.Complete)
                {
                    this.ShowControl<Controls.CheckResultControl>(() =>
                    {
                        // Index 1, because ShowControl runs this action after adding the new view
                        // and before removing the old one at index 0.
                        var resultControl = GetControl<Controls.CheckResultControl>(1);

                        // Only non-hidden packages get a row. The recheck, one-key and
                        // single-install actions are set inside this loop, so they are not set at
                        // all when every package is hidden.
                        for (int i = 0; i < currentRole.Packages.Count; i++)
                        {
                            var pkg = currentRole.Packages[i];
                            if (!pkg.IsHidden)
                            {
                                resultControl.AddPackage(pkg);
                                resultControl.SetErrorPackageCount(currentRole.Packages.FindAll(m => !m.IsMatched()).Count);

                                resultControl.SetRecheckAction(() =>
                                {
                                    // Replaying the click runs DoSwitch for the same role, which
                                    // starts a new check without asking.
                                    currentClickEvent.Invoke(null, null);
                                });

                                resultControl.SetOneKeyInstallAction(DoFix);

                                resultControl.SetInstallButtonClicked(SinglePackageIntallButtonClicked);
                            }
                        }
                    });
                    // Cleared on completion so a later DoSwitch does not abort a finished check.
                    currentRole.CheckingThreadObj = null;
                }
                else
                { //正在检测
                    control.SetCheckItem(e.PackageInfo.Name);
                }
            });
        }

        /// <summary>
        /// 一键处理
        /// </summary>
        void DoFix()
        {
            // packageItems is used right after this call, so the code needs it set by the time
            // RunTaskInvoke returns.
            List<Controls.PackageControlItem> packageItems = null;
            RunTaskInvoke(() =>
            {
                packageItems = GetControl<Controls.CheckResultControl>().GetPackageItems();
            });

            // Rows whose Tag is not a PackageInfo are dropped. The install loop below pairs
            // packages[i] with packageItems[i].
            var packages = packageItems.Select(s => s.Tag.As<PackageInfo>()).ToList().FindAll(m => m != null);
            var isMatch = true;
            for (int i = 0; i < packages.Count; i++)
            {
                // If any package is already installing, one-key install does nothing.
                if (packages[i].IsRunning) { packageItems.Clear(); packages.Clear(); return; }
                if (!packages[i].IsMatched()) isMatch = false; //判断模块是否完全匹配,否则存储最近一次修复时间
            }
            // The time is stored in yyyyMMddHHmm form (four-digit year, month, day, 24-hour clock,
            // minute) using the invariant culture.
            if (!isMatch)
                VALVITIX.AppSettings.UserConfigStorage.Instance.SetValue("lastFixTime", DateTime.Now.ToString("yyyyMMddHHmm", CultureInfo.InvariantCulture));
            RunTaskThread(() =>
            {
                RunTaskInvoke(() =>
                {
                    var control = GetControl<Controls.CheckResultControl>();
                    control.SetOneInstallButtonText("安装中");
                    control.SetMainTip("正在安装...");
                });

                // IsInstalling makes DoSwitch ignore re-clicks of this role until the wait loop
                // below clears it.
                currentRole.IsInstalling = true;
                // Each package goes through the single-install path. That path skips matched
                // packages and asks for confirmation on rows in the ReInstall or Error state.
                for (int i = 0; i < packages.Count; i++)
                {
                    SinglePackageIntallButtonClicked(packageItems[i], packages[i]);
                }

                // Polls with no delay until no package reports IsRunning, then restores the button
                // text and tip.
                while (true)
                {
                    int counter = 0;
                    foreach (var item in packages)
                    {
                        if (!item.IsRunning)
                            counter++;
                    }

                    //一直等待所有安装包结束
                    if (counter == packages.Count)
                    {
                        currentRole.IsInstalling = false;
                        RunTaskInvoke(() =>
                        {
                            var control = GetControl<Controls.CheckResultControl>();
                            control.SetOneInstallButtonText("全部安装");
                            control.SetMainTip("全部安装完成！");
                        });

                        break;
                    }
                }
            });
        }

        /// <summary>
        /// 单个修复按钮点击
        /// </summary>
        void SinglePackageIntallButtonClicked(Controls.PackageControlItem packageItemControl, PackageInfo packageInfo)
        {
            // A package that is already installing is left alone.
            if (packageInfo.IsRunning) return;

            // Rows in the ReInstall or Error state install again only after the user confirms. Any
            // other row is skipped if its package already matches.
            if (packageItemControl.CurButtonState == EnvAssist.Controls.PackageFixState.ReInstall || packageItemControl.CurButtonState == EnvAssist.Controls.PackageFixState.Error)
            {
                // One-key install calls this from a worker thread, so the question is asked on the UI thread.
                if ((DialogResult)Invoke(new Func<DialogResult>(() => MsgBoxEx.Confirm("确定要重新安装[" + packageInfo.Name + "]?", this, MessageBoxDefaultButton.Button2))) != DialogResult.OK)
                    return;
            }
            else if (packageInfo.IsMatched()) return;

            // Progress for this row comes back through FixStateChanged and
            // PackageControlItemStateChanged, which carry the same row control.
            _mainBusiness.FixPackage(packageInfo, packageItemControl);
        }
        /// <summary>
        /// 修复某个模块后更新包状态
        /// </summary>
        public void UpdatePackageControlItemState(object sender, PackageControlItemStateChangedEventArgs eventArgs)
        {
            // After a fix, the row shows the package state again, drops the download progress and
            // shows the local version now found.
            PackageInfo package = eventArgs.PackageInfo;
            var packageControl = eventArgs.PackageControl as Controls.PackageControlItem;
            RunTaskInvoke(() =>
            {
                packageControl.SetPackageState(package);
                packageControl.ClearDownloadProgress();
                packageControl.SetLocalVersion(package.GetLocalVersion());
            });

        }
        /// <summary>
        /// 修复状态改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _mainBusiness_FixStateChanged(object sender, FixStateChangedEventArgs e)
        {
            // Downloading updates the button and the progress text. Completed and Error refresh
            // the package state before the button. Any other state only updates the button.
            var packageControl = e.PackageControl.As<Controls.PackageControlItem>();
            if (e.State == EnvAssist.Controls.PackageFixState.Downloading)
            {
                RunTaskInvoke(() =>
                {
                    packageControl.SetButtonState(e.State, e.GetPercent());
                    packageControl.SetDownloadProgress(e.Progress, e.Total);
                });
            }
            else if (e.State == EnvAssist.Controls.PackageFixState.Completed || e.State == EnvAssist.Controls.PackageFixState.Error)
            {
                RunTaskInvoke(() =>
                {
                    packageControl.SetPackageState(e.PackageInfo);
                    packageControl.SetButtonState(e.State, e.GetPercent());
                });
            }
            else
            {
                RunTaskInvoke(() => packageControl.SetButtonState(e.State, e.GetPercent()));
            }
        }

        /// <summary>
        /// 展示指定控件
        /// </summary>
        /// <typeparam name="T">控件类型</typeparam>
        /// <param name="actionBeforeSwitch">切换前执行的动作</param>
        void ShowControl<T>(Action actionBeforeSwitch) where T : UserControl, new()
        {
            // The new view is added next to the old one, and the action runs while both are
            // present. The old view at index 0 is removed only when exactly two controls remain,
            // leaving the new view at index 0. The first call also removes the pictureBox2 hint
            // that the designer puts in panelContent.
            this.panelContent.Controls.Add(new T());

            actionBeforeSwitch?.Invoke();

            if (this.panelContent.Controls.Count == 2)
            {
                this.panelContent.Controls.RemoveAt(0);
            }
        }

        /// <summary>
        /// 展示指定控件
        /// </summary>
        /// <typeparam name="T">控件类型</typeparam>
        void ShowControl<T>() where T : UserControl, new()
        {
            ShowControl<T>(null);
        }

        /// <summary>
        /// 获取指定的控件
        /// </summary>
        /// <typeparam name="T">控件类型</typeparam>
        /// <returns>控件</returns>
        T GetControl<T>(int index) where T : UserControl, new()
        {
            // Casts the child at the given index. The cast throws if a different control type is
            // there.
            return (T)this.panelContent.Controls[index];
        }

        T GetControl<T>() where T : UserControl, new()
        {
            // Index 0 is the newest view once ShowControl has finished.
            return GetControl<T>(0);
        }

        /// <summary>
        /// Horizontal draw position of the scrolling tip, kept between timer ticks.
        /// </summary>
        PointF _lastQALabelPos;//Office版本过低tip
        /// <summary>
        /// Draws the tip as a marquee that moves 10 pixels left on each tick. For example, with the
        /// label 318 wide and text 150 wide, X goes 0, -10, … -150 and then jumps back to 318.
        /// </summary>
        private void timerQA_Tick(object sender, EventArgs e)
        {
            string text = "Office环境问题，点击修复";
            string lastText = text;
            using (var graphics = labelQA.CreateGraphics())
            {
                SizeF sizeWidthHeight = graphics.MeasureString(text, this.labelQA.Font); // 测量出文字的宽度和高度

                var brush = Brushes.Blue;
                graphics.Clear(Color.White);

                if (lastText != text)
                {
                    _lastQALabelPos = new PointF(this.labelQA.Size.Width, 0);
                    lastText = text;
                }
                else
                    _lastQALabelPos = new PointF(_lastQALabelPos.X - 10, 0);
                if (_lastQALabelPos.X <= -sizeWidthHeight.Width)
                    _lastQALabelPos = new PointF(this.labelQA.Size.Width, 0);


                graphics.DrawString(text, labelQA.Font, brush, _lastQALabelPos);
            }
        }

        /// <summary>
        /// Hovering the tip pauses the marquee, and leaving it resumes.
        /// </summary>
        private void labelQA_MouseEnter(object sender, EventArgs e)
        {
            timerQA.Stop();
        }

        private void labelQA_MouseLeave(object sender, EventArgs e)
        {
            timerQA.Start();
        }
        private void FrmMain_Resize(object sender, EventArgs e)
        {
            // The content area takes the form height minus the footer, the title panel and 20. For
            // a height of 690 with a 28 footer and a 115 title, that gives 690 - 28 - 115 - 20 =
            // 527.
            panelContent.Height = Height - panel1.Height - PanelTitle.Height - 20;

            KeepDistanceByParentRight(ctrlToolbox1, this, 120);
            KeepDistanceByParentRight(pictureBoxLogo, this, 27);
            KeepDistanceByParentRight(lblName, this, 35);
        }

        /// <summary>
        /// 控件相对父控件距离右侧保持固定距离
        /// </summary>
        /// <param name="control"></param>
        /// <param name="parentControl"></param>
        /// <param name="distanceFromRight"></param>
        void KeepDistanceByParentRight(Control control, Control parentControl, int distanceFromRight)
        {
            // Unparented controls are skipped. For example, with a form width of 950, the logo 218
            // wide and a distance of 27, Left = 950 - 218 - 27 = 705.
            if (control.Parent != null)
            {
                control.Left = parentControl.Width - control.Width - distanceFromRight;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // The base handling runs first, and then copy-data messages are inspected.
            base.WndProc(ref m);

            if (UserCopyDataUtil.IsCopyDataMessage(m))
            {
                byte[] bytes = UserCopyDataUtil.ReceivCopyData(ref m);

                if (bytes != null)
                {
                    // The payload is decoded as UTF-8. Only the exact text "recheck" acts, and
                    // before any role switch there is no handler to replay.
                    string str = Encoding.UTF8.GetString(bytes);

                    if (str == "recheck")
                    {
                        if (currentClickEvent != null)
                        {
                            currentClickEvent.Invoke(null, null);
                        }
                    }
                }
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the designer's component container (image list, tooltip, timer) before the base
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout code. The title panel comes from the base form, and labelQA starts
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panelContent = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelQA = new System.Windows.Forms.Label();
            this.linkLabelCompany = new System.Windows.Forms.Label();
            this.linkLabelAppVersion = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.transPanelAgency = new XmPictureButton();
            this.xmPictureButtonInviter = new XmPictureButton();
            this.transPanelBidder = new XmPictureButton();
            this.transPanelPro = new XmPictureButton();
            this.xmPictureButtonRegionVersion = new XmPictureButton();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.timerQA = new System.Windows.Forms.Timer(this.components);
            this.ctrlToolbox1 = new Controls.CtrlToolbox();
            this.lblName = new System.Windows.Forms.Label();
            this.PanelTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panelContent.SuspendLayout();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.transPanelAgency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xmPictureButtonInviter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transPanelBidder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transPanelPro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xmPictureButtonRegionVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelTitle
            // 
            this.PanelTitle.Controls.Add(this.lblName);
            this.PanelTitle.Controls.Add(this.ctrlToolbox1);
            this.PanelTitle.Controls.Add(this.pictureBoxLogo);
            this.PanelTitle.Controls.Add(this.xmPictureButtonRegionVersion);
            this.PanelTitle.Controls.Add(this.flowLayoutPanel1);
            this.PanelTitle.Size = new System.Drawing.Size(950, 115);
            this.PanelTitle.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
            this.PanelTitle.Controls.SetChildIndex(this.xmPictureButtonRegionVersion, 0);
            this.PanelTitle.Controls.SetChildIndex(this.pictureBoxLogo, 0);
            this.PanelTitle.Controls.SetChildIndex(this.ctrlToolbox1, 0);
            this.PanelTitle.Controls.SetChildIndex(this.lblName, 0);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "代理机构.png");
            this.imageList1.Images.SetKeyName(1, "投标人.png");
            this.imageList1.Images.SetKeyName(2, "专家.png");
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 200;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pictureBox2.Image = global::VALVITIX.EnvAssist.Properties.Resources.cz;
            this.pictureBox2.Location = new System.Drawing.Point(292, 76);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(371, 266);
            this.pictureBox2.TabIndex = 7;
            this.pictureBox2.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox2, "请点击角色");
            // 
            // panelContent
            // 
            this.panelContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelContent.Controls.Add(this.pictureBox2);
            this.panelContent.Location = new System.Drawing.Point(1, 115);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(948, 539);
            this.panelContent.TabIndex = 6;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.labelQA);
            this.panel1.Controls.Add(this.linkLabelCompany);
            this.panel1.Controls.Add(this.linkLabelAppVersion);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(1, 660);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(948, 28);
            this.panel1.TabIndex = 7;
            // 
            // labelQA
            // 
            this.labelQA.BackColor = System.Drawing.Color.White;
            this.labelQA.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelQA.ForeColor = System.Drawing.Color.Blue;
            this.labelQA.Location = new System.Drawing.Point(353, 8);
            this.labelQA.Name = "labelQA";
            this.labelQA.Size = new System.Drawing.Size(318, 12);
            this.labelQA.TabIndex = 2;
            this.labelQA.Text = "Office环境问题，点击修复";
            this.labelQA.Visible = false;
            this.labelQA.MouseEnter += new System.EventHandler(this.labelQA_MouseEnter);
            this.labelQA.MouseLeave += new System.EventHandler(this.labelQA_MouseLeave);
            // 
            // linkLabelCompany
            // 
            this.linkLabelCompany.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.linkLabelCompany.AutoSize = true;
            this.linkLabelCompany.Location = new System.Drawing.Point(791, 8);
            this.linkLabelCompany.Name = "linkLabelCompany";
            this.linkLabelCompany.Size = new System.Drawing.Size(149, 12);
            this.linkLabelCompany.TabIndex = 1;
            this.linkLabelCompany.TabStop = true;
            this.linkLabelCompany.Text = "示例信息科技有限公司";
            // 
            // linkLabelAppVersion
            // 
            this.linkLabelAppVersion.AutoSize = true;
            this.linkLabelAppVersion.Location = new System.Drawing.Point(6, 8);
            this.linkLabelAppVersion.Name = "linkLabelAppVersion";
            this.linkLabelAppVersion.Size = new System.Drawing.Size(65, 12);
            this.linkLabelAppVersion.TabIndex = 0;
            this.linkLabelAppVersion.TabStop = true;
            this.linkLabelAppVersion.Text = "程序版本：";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.flowLayoutPanel1.Controls.Add(this.transPanelAgency);
            this.flowLayoutPanel1.Controls.Add(this.xmPictureButtonInviter);
            this.flowLayoutPanel1.Controls.Add(this.transPanelBidder);
            this.flowLayoutPanel1.Controls.Add(this.transPanelPro);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(610, 115);
            this.flowLayoutPanel1.TabIndex = 8;
            // 
            // transPanelAgency
            // 
            this.transPanelAgency.BackColor = System.Drawing.Color.Transparent;
            this.transPanelAgency.ControlText = "";
            this.transPanelAgency.ControlText2 = "";
            this.transPanelAgency.ControlText2Font = new System.Drawing.Font("宋体", 9F);
            this.transPanelAgency.ControlText2ForeColor = System.Drawing.Color.White;
            this.transPanelAgency.ControlText2Location = new System.Drawing.Point(0, 0);
            this.transPanelAgency.ControlTextFont = new System.Drawing.Font("宋体", 9F);
            this.transPanelAgency.ControlTextForeColor = System.Drawing.Color.White;
            this.transPanelAgency.ControlTextLocation = new System.Drawing.Point(0, 0);
            this.transPanelAgency.DisableImg = null;
            this.transPanelAgency.DownImg = global::VALVITIX.EnvAssist.Properties.Resources.代理机构_down;
            this.transPanelAgency.HoverImg = global::VALVITIX.EnvAssist.Properties.Resources.代理机构_down;
            this.transPanelAgency.Image = global::VALVITIX.EnvAssist.Properties.Resources.代理机构_nor;
            this.transPanelAgency.Location = new System.Drawing.Point(22, 3);
            this.transPanelAgency.Margin = new System.Windows.Forms.Padding(22, 3, 3, 3);
            this.transPanelAgency.Name = "transPanelAgency";
            this.transPanelAgency.NorImg = global::VALVITIX.EnvAssist.Properties.Resources.代理机构_nor;
            this.transPanelAgency.Pushed = false;
            this.transPanelAgency.Size = new System.Drawing.Size(110, 110);
            this.transPanelAgency.TabIndex = 5;
            this.transPanelAgency.TabStop = false;
            this.transPanelAgency.Click += new System.EventHandler(this.transPanelAgency_Click);
            // 
            // xmPictureButtonInviter
            // 
            this.xmPictureButtonInviter.BackColor = System.Drawing.Color.Transparent;
            this.xmPictureButtonInviter.ControlText = "";
            this.xmPictureButtonInviter.ControlText2 = "";
            this.xmPictureButtonInviter.ControlText2Font = new System.Drawing.Font("宋体", 9F);
            this.xmPictureButtonInviter.ControlText2ForeColor = System.Drawing.Color.White;
            this.xmPictureButtonInviter.ControlText2Location = new System.Drawing.Point(0, 0);
            this.xmPictureButtonInviter.ControlTextFont = new System.Drawing.Font("宋体", 9F);
            this.xmPictureButtonInviter.ControlTextForeColor = System.Drawing.Color.White;
            this.xmPictureButtonInviter.ControlTextLocation = new System.Drawing.Point(0, 0);
            this.xmPictureButtonInviter.DisableImg = null;
            this.xmPictureButtonInviter.DownImg = global::VALVITIX.EnvAssist.Properties.Resources.招标人_down;
            this.xmPictureButtonInviter.HoverImg = global::VALVITIX.EnvAssist.Properties.Resources.招标人_down;
            this.xmPictureButtonInviter.Image = global::VALVITIX.EnvAssist.Properties.Resources.招标人_nor;
            this.xmPictureButtonInviter.Location = new System.Drawing.Point(157, 3);
            this.xmPictureButtonInviter.Margin = new System.Windows.Forms.Padding(22, 3, 3, 3);
            this.xmPictureButtonInviter.Name = "xmPictureButtonInviter";
            this.xmPictureButtonInviter.NorImg = global::VALVITIX.EnvAssist.Properties.Resources.招标人_nor;
            this.xmPictureButtonInviter.Pushed = false;
            this.xmPictureButtonInviter.Size = new System.Drawing.Size(110, 110);
            this.xmPictureButtonInviter.TabIndex = 7;
            this.xmPictureButtonInviter.TabStop = false;
            this.xmPictureButtonInviter.Click += new System.EventHandler(this.xmPictureButtonInviter_Click);
            // 
            // transPanelBidder
            // 
            this.transPanelBidder.BackColor = System.Drawing.Color.Transparent;
            this.transPanelBidder.ControlText = "";
            this.transPanelBidder.ControlText2 = "";
            this.transPanelBidder.ControlText2Font = new System.Drawing.Font("宋体", 9F);
            this.transPanelBidder.ControlText2ForeColor = System.Drawing.Color.White;
            this.transPanelBidder.ControlText2Location = new System.Drawing.Point(0, 0);
            this.transPanelBidder.ControlTextFont = new System.Drawing.Font("宋体", 9F);
            this.transPanelBidder.ControlTextForeColor = System.Drawing.Color.White;
            this.transPanelBidder.ControlTextLocation = new System.Drawing.Point(0, 0);
            this.transPanelBidder.DisableImg = null;
            this.transPanelBidder.DownImg = global::VALVITIX.EnvAssist.Properties.Resources.投标人_down;
            this.transPanelBidder.HoverImg = global::VALVITIX.EnvAssist.Properties.Resources.投标人_down;
            this.transPanelBidder.Image = global::VALVITIX.EnvAssist.Properties.Resources.投标人_nor;
            this.transPanelBidder.Location = new System.Drawing.Point(292, 3);
            this.transPanelBidder.Margin = new System.Windows.Forms.Padding(22, 3, 3, 3);
            this.transPanelBidder.Name = "transPanelBidder";
            this.transPanelBidder.NorImg = global::VALVITIX.EnvAssist.Properties.Resources.投标人_nor;
            this.transPanelBidder.Pushed = false;
            this.transPanelBidder.Size = new System.Drawing.Size(110, 110);
            this.transPanelBidder.TabIndex = 6;
            this.transPanelBidder.TabStop = false;
            this.transPanelBidder.Click += new System.EventHandler(this.transPanelBidder_Click);
            // 
            // transPanelPro
            // 
            this.transPanelPro.BackColor = System.Drawing.Color.Transparent;
            this.transPanelPro.ControlText = "";
            this.transPanelPro.ControlText2 = "";
            this.transPanelPro.ControlText2Font = new System.Drawing.Font("宋体", 9F);
            this.transPanelPro.ControlText2ForeColor = System.Drawing.Color.White;
            this.transPanelPro.ControlText2Location = new System.Drawing.Point(0, 0);
            this.transPanelPro.ControlTextFont = new System.Drawing.Font("宋体", 9F);
            this.transPanelPro.ControlTextForeColor = System.Drawing.Color.White;
            this.transPanelPro.ControlTextLocation = new System.Drawing.Point(0, 0);
            this.transPanelPro.DisableImg = null;
            this.transPanelPro.DownImg = global::VALVITIX.EnvAssist.Properties.Resources.专家_down;
            this.transPanelPro.HoverImg = global::VALVITIX.EnvAssist.Properties.Resources.专家_down;
            this.transPanelPro.Image = global::VALVITIX.EnvAssist.Properties.Resources.专家_nor;
            this.transPanelPro.Location = new System.Drawing.Point(427, 3);
            this.transPanelPro.Margin = new System.Windows.Forms.Padding(22, 3, 3, 3);
            this.transPanelPro.Name = "transPanelPro";
            this.transPanelPro.NorImg = global::VALVITIX.EnvAssist.Properties.Resources.专家_nor;
            this.transPanelPro.Pushed = false;
            this.transPanelPro.Size = new System.Drawing.Size(110, 110);
            this.transPanelPro.TabIndex = 6;
            this.transPanelPro.TabStop = false;
            this.transPanelPro.Click += new System.EventHandler(this.transPanelPro_Click);
            // 
            // xmPictureButtonRegionVersion
            // 
            this.xmPictureButtonRegionVersion.BackColor = System.Drawing.Color.Transparent;
            this.xmPictureButtonRegionVersion.ControlText = "";
            this.xmPictureButtonRegionVersion.ControlText2 = "";
            this.xmPictureButtonRegionVersion.ControlText2Font = new System.Drawing.Font("宋体", 9F);
            this.xmPictureButtonRegionVersion.ControlText2ForeColor = System.Drawing.Color.White;
            this.xmPictureButtonRegionVersion.ControlText2Location = new System.Drawing.Point(0, 0);
            this.xmPictureButtonRegionVersion.ControlTextFont = new System.Drawing.Font("宋体", 9F);
            this.xmPictureButtonRegionVersion.ControlTextForeColor = System.Drawing.Color.White;
            this.xmPictureButtonRegionVersion.ControlTextLocation = new System.Drawing.Point(0, 0);
            this.xmPictureButtonRegionVersion.DisableImg = null;
            this.xmPictureButtonRegionVersion.DownImg = null;
            this.xmPictureButtonRegionVersion.HoverImg = null;
            this.xmPictureButtonRegionVersion.Location = new System.Drawing.Point(762, 93);
            this.xmPictureButtonRegionVersion.Name = "xmPictureButtonRegionVersion";
            this.xmPictureButtonRegionVersion.NorImg = null;
            this.xmPictureButtonRegionVersion.Pushed = false;
            this.xmPictureButtonRegionVersion.Size = new System.Drawing.Size(161, 16);
            this.xmPictureButtonRegionVersion.TabIndex = 9;
            this.xmPictureButtonRegionVersion.TabStop = false;
            this.xmPictureButtonRegionVersion.Visible = false;
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.BackgroundImage = global::VALVITIX.EnvAssist.Properties.Resources.logo;
            this.pictureBoxLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxLogo.Location = new System.Drawing.Point(705, 40);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(218, 50);
            this.pictureBoxLogo.TabIndex = 8;
            this.pictureBoxLogo.TabStop = false;
            // 
            // timerQA
            // 
            this.timerQA.Interval = 200;
            this.timerQA.Tick += new System.EventHandler(this.timerQA_Tick);
            // 
            // ctrlToolbox1
            // 
            this.ctrlToolbox1.Location = new System.Drawing.Point(800, 8);
            this.ctrlToolbox1.Name = "ctrlToolbox1";
            this.ctrlToolbox1.Size = new System.Drawing.Size(61, 20);
            this.ctrlToolbox1.TabIndex = 11;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblName.ForeColor = System.Drawing.Color.White;
            this.lblName.Location = new System.Drawing.Point(760, 41);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(43, 17);
            this.lblName.TabIndex = 12;
            this.lblName.Text = "label1";
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(950, 690);
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panel1);
            this.EnableMaximum = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(16, 12);
            this.Name = "FrmMain";
            this.Text = "示例招标采购平台运行环境检测助手";
            this.Title = "示例招标采购平台运行环境检测助手";
            this.TitleHeight = 115;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Resize += new System.EventHandler(this.FrmMain_Resize);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.PanelTitle, 0);
            this.Controls.SetChildIndex(this.panelContent, 0);
            this.PanelTitle.ResumeLayout(false);
            this.PanelTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panelContent.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.transPanelAgency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xmPictureButtonInviter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transPanelBidder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transPanelPro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xmPictureButtonRegionVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolTip toolTip1;
        private XmPictureButton transPanelAgency;
        private XmPictureButton transPanelBidder;
        private XmPictureButton transPanelPro;
        /// <summary>
        /// Holds one view at a time: at first the role hint picture, then whatever ShowControl last
        /// put in.
        /// </summary>
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label linkLabelAppVersion;
        private System.Windows.Forms.Label linkLabelCompany;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private XmPictureButton xmPictureButtonInviter;
        private XmPictureButton xmPictureButtonRegionVersion;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.Label labelQA;
        /// <summary>
        /// Ticks every 200 ms to move the tip text, so the text scrolls 50 pixels per second.
        /// </summary>
        private System.Windows.Forms.Timer timerQA;
        private Controls.CtrlToolbox ctrlToolbox1;
        private System.Windows.Forms.Label lblName;
    }
}
