using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VALVITIX.Windows.Controls
{
    /// <summary>
    /// Panel增强：
    /// 修复了以图片做背景，然后在其之上开启双缓冲从而导致图片不见的问题；
    /// 增加了“防止抖动”特性。
    /// </summary>
    public class PanelEnhanced : Panel
    {
        /// <summary>
        /// 获取或设置当前控件是否启用"防止闪烁/抖动"特性，如果启用，则表示启用双缓冲，并且重写了背景绘制并保证背景图片一次性绘制到Panel上
        /// </summary>
        public bool AntiTwinkle = false;

        /// <summary>
        /// 绘制本控件的背景时要执行的方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Skipping the base background avoids the background being painted and then lost when
            // double buffering is on.
            if (AntiTwinkle)
            {
                //由于本控件开启了双缓冲，会导致背景图片不见的问题，所以背景改在OnPaint中手动绘制
            }
            else
            {
                base.OnPaintBackground(e);
            }
        }

        /// <summary>
        /// 绘制本控件时要执行的方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (AntiTwinkle)
            {
                // Double buffering is switched on during the first paint, not when AntiTwinkle is
                // set, so the first frame is drawn without it.
                this.DoubleBuffered = true;

                // The background colour is filled first, as the skipped background painting would,
                // so no image or a transparent one shows BackColor.
                using (SolidBrush brush = new SolidBrush(this.BackColor))
                {
                    e.Graphics.FillRectangle(brush, this.ClientRectangle);
                }

                if (this.BackgroundImage != null)
                {
                    //背景是由PNG图像制作，这里进行手动绘制
                    e.Graphics.SmoothingMode = SmoothingMode.HighQuality;//PNG透明背景混合模式设置
                    // The image is stretched to the full control size in pixels, ignoring
                    // BackgroundImageLayout.
                    e.Graphics.DrawImage(this.BackgroundImage, new Rectangle(0, 0, this.Width, this.Height),
                        0, 0, this.BackgroundImage.Width, this.BackgroundImage.Height, GraphicsUnit.Pixel);
                }

                // Base painting runs after the image so Paint handlers draw on top of the
                // background.
                base.OnPaint(e);
            }
            else
            {
                base.OnPaint(e);
            }
        }
    }
}
