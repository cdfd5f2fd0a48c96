using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using Rect = System.Windows.Rect;
using System.Windows.Automation;
using WindowsInput;
using System.Windows.Forms;
using VALVITIX.Utils;

namespace VALVITIX.Office.Fix.Core
{
    /// <summary>
    /// 用于勾选或者取消勾选选项，方便卸载软件
    /// </summary>
    class WPSAuto
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        InputSimulator inputSimulator = null;
        public WPSAuto()
        {
            inputSimulator = new InputSimulator();
        }

        /// <summary>
        /// 自动化安装wps2016
        /// </summary>
        [Obsolete("该方法不可用，无法实现鼠标的点击模拟，wps安装包屏蔽在其界面上的鼠标模拟操作", true)]
        public void AutoInstallWps2016()
        {
            AutomationElement window = GetAutomationElement(() =>
            {
                return AutomationElement.RootElement.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.NameProperty, "WPS Office Installation Wizard "));
            });
            if (window == null) return;

            int hwnd = (int)window.GetCurrentPropertyValue(AutomationElement.NativeWindowHandleProperty);

            //勾选我同意
            Console.WriteLine("勾选我同意");
            SearchLocationAndClick(hwnd, Properties.Resources.wps10_agree, new Point(5, 5));
         
            //单机立即安装
            Console.WriteLine("点击立即安装");
            SearchLocationAndClick(hwnd, Properties.Resources.wps10_install,Point.Empty);
    

            Console.WriteLine("wps安装程序自动化结束");
        }

        /// <summary>
        /// Captures the whole screen every 500 ms until searchBmp is found. There is no attempt
        /// limit, so this returns only after a match. The click lands on the first match's top-left
        /// corner plus locationOffset.
        /// </summary>
        private void SearchLocationAndClick(int hwnd, Bitmap searchBmp, Point locationOffset)
        {
            List<Point> matches = null;
            while (true)
            {
                Bitmap bmp = FindPicUtil.CopyScreen();
                matches = FindPicUtil.FindPic(0, 0, bmp.Width, bmp.Height, bmp, searchBmp, 40);
                if (matches.Count == 0)
                {
                    Thread.Sleep(500);
                    continue;
                }
                break;
            }

            int x = matches[0].X + locationOffset.X;
            int y = matches[0].Y + locationOffset.Y;

            Point pointIS = ToWindowsInputPoint(new Point(x, y));

            this.inputSimulator.Mouse.MoveMouseTo(pointIS.X, pointIS.Y);

            this.inputSimulator.Mouse.LeftButtonClick();
        }

        /// <summary>
        /// 自动化切换模式
        /// </summary>
        public void AutoChangeMode()
        {
            try
            {
                // Waits up to about 12 s for the top-level mode dialog. If it never appears, the
                // method returns without clicking.
                AutomationElement window = GetAutomationElement(() =>
                {
                    return AutomationElement.RootElement.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.NameProperty, "切换窗口管理模式"));
                });
                if (window == null) return;

                // The option is selected before the confirm click, and the restart prompt is
                // waited for only after that click.
                SelectMultiComponent(window);
                ClickConfirmButton(window);

                //自动化应对弹出的确定窗口
                ClickRestartWpsConfirmButton(window);
            }
            catch (System.Exception)
            {
                //无需处理异常，因为平台模式下是没有窗口
            }
        }

        /// <summary>
        /// 选择支持多组件
        /// </summary>
        /// <param name="window"></param>
        private void SelectMultiComponent(AutomationElement window)
        {
            // Child indexes follow the dialog's current UI Automation tree. A change in its layout
            // shifts the path. An out-of-range index throws, and AutoChangeMode swallows that
            // exception.
            this.GetAutomationChildAndClick(window, new List<int>() { 0, 2, 0, 0, 1, 4 }, new Point(5, 5));
        }

        /// <summary>
        /// 点击确认按钮
        /// </summary>
        /// <param name="window"></param>
        private void ClickConfirmButton(AutomationElement window)
        {
            this.GetAutomationChildAndClick(window, new List<int>() { 0, 2, 0, 1, 0 }, new Point(5, 5));
        }

        /// <summary>
        /// 点击确认重启WPS按钮
        /// </summary>
        /// <param name="window"></param>
        private void ClickRestartWpsConfirmButton(AutomationElement window)
        {
            AutomationElement confirmWindow = GetAutomationElement(() =>
            {
                return window.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.NameProperty, "重启WPS使设置生效"));
            });
            if (confirmWindow == null) return;

            // The path is resolved from window, not from confirmWindow. confirmWindow only serves
            // as a presence check.
            this.GetAutomationChildAndClick(window, new List<int>() { 0, 0, 1, 1, 0 }, new Point(5, 5));
        }

        /// <summary>
        /// Calls the finder up to 61 times with a 200 ms pause between calls, so 60 × 200 ms = 12 s
        /// of sleeping in total. Returns null on timeout.
        /// </summary>
        private AutomationElement GetAutomationElement(Func<AutomationElement> getAutomationElementFunc)
        {
            AutomationElement window = null;

            int i = 0;
            //最大尝试获取次数60次,最大等待时间约12秒
            int maxTryCount = 60;
            while (true)
            {
                window = getAutomationElementFunc.Invoke();
                if (window != null)
                {
                    break;
                }
                i++;
                if (i > maxTryCount)
                {
                    break;
                }
                Thread.Sleep(200);
            }

            return window;
        }



        /// <summary>
        /// 根据节点定位到子节点，并点击
        /// </summary>
        /// <param name="window"></param>
        /// <param name="childPath"></param>
        /// <param name="clickOffset"></param>
        private void GetAutomationChildAndClick(AutomationElement window, List<int> childPath, Point clickOffset)
        {
            AutomationElement autoEle = GetAutomationChild(window, childPath);

            //取得控件的位置及尺寸，再以InvokePattern的Invoke()方法来点击这个控件。

            Rect pos = (Rect)autoEle.GetCurrentPropertyValue(AutomationElementIdentifiers.BoundingRectangleProperty);
            // GetCurrentPattern throws when the element has no Invoke pattern. The bounding box is
            // read before Invoke, so the later mouse click uses the position from before the
            // control reacted.
            InvokePattern invoke = (InvokePattern)autoEle.GetCurrentPattern(InvokePattern.Pattern);

            invoke.Invoke();
         
            int x = (int)pos.Left;
            int y = (int)pos.Top;
            x += clickOffset.X;
            y += clickOffset.Y;

            //计算相对于windowsInput的光标位置
            Point pointIS = ToWindowsInputPoint(new Point(x, y));
            // Gives the UI 500 ms after Invoke before the physical click at the box's top-left
            // corner plus clickOffset.
            Thread.Sleep(500);

            this.inputSimulator.Mouse.MoveMouseTo(pointIS.X, pointIS.Y);

            this.inputSimulator.Mouse.LeftButtonClick();
        }

        /// <summary>
        ///根据节点索引寻找节点对象
        /// </summary>
        /// <param name="element"></param>
        /// <param name="childPaths"></param>
        /// <returns></returns>
        private AutomationElement GetAutomationChild(AutomationElement element, List<int> childPaths)
        {
            AutomationElement result = element;
            for (int i = 0; i < childPaths.Count; i++)
            {
                int childIndex = childPaths[i];
                // FindAll is re-run at every level, so each index refers to the live child order
                // at the time of the call.
                result = result.FindAll(TreeScope.Children, Condition.TrueCondition)[childIndex];
            }
            return result;
        }

        /// <summary>
        /// 根据屏幕分辨率和绝对坐标，求出windowsInput指针的绝对坐标
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        private Point ToWindowsInputPoint(Point point)
        {
            // WindowsInput absolute moves take 0–65535 across the primary screen, and only the
            // primary screen's size is used. Example: on a screen 1920 pixels wide, x = 960 gives
            // 65535 / 1920 × 960 ≈ 32767.
            double xscale = 65535.0 / Screen.PrimaryScreen.Bounds.Width;
            double yscale = 65535.0 / Screen.PrimaryScreen.Bounds.Height;

            double x = xscale * point.X;
            double y = yscale * point.Y;

            return new Point((int)x, (int)y);
        }
    }
}
