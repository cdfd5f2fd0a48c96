using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VALVITIX.Utils
{
    /// <summary>
    /// 截屏与找图
    /// </summary>
    public static class FindPicUtil
    {
        /// <summary>
        /// 截取整个主屏幕
        /// </summary>
        public static Bitmap CopyScreen()
        {
            // Only the primary screen is captured, at its full pixel size.
            var bounds = Screen.PrimaryScreen.Bounds;
            var bmp = new Bitmap(bounds.Width, bounds.Height, PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(bmp))
            {
                g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            }
            return bmp;
        }

        /// <summary>
        /// 在 src 的 (x, y, w, h) 区域内查找 find，每个颜色分量之差不超过 tolerance 即为相同，返回所有匹配位置的左上角
        /// </summary>
        public static List<Point> FindPic(int x, int y, int w, int h, Bitmap src, Bitmap find, int tolerance)
        {
            var result = new List<Point>();
            int[] s = GetPixels(src), f = GetPixels(find);
            int sw = src.Width, fw = find.Width, fh = find.Height;
            // right and bottom are the last allowed top-left positions. For example, x=0, w=100,
            // fw=10 gives right=90. If find is larger than the region, the result is empty.
            int right = Math.Min(x + w, src.Width) - fw, bottom = Math.Min(y + h, src.Height) - fh;
            // A negative x or y is clamped to 0.
            for (int top = Math.Max(y, 0); top <= bottom; top++)
            {
                for (int left = Math.Max(x, 0); left <= right; left++)
                {
                    if (IsMatch(s, sw, left, top, f, fw, fh, tolerance))
                    {
                        result.Add(new Point(left, top));
                    }
                }
            }
            return result;
        }

        private static bool IsMatch(int[] s, int sw, int left, int top, int[] f, int fw, int fh, int tolerance)
        {
            for (int fy = 0; fy < fh; fy++)
            {
                for (int fx = 0; fx < fw; fx++)
                {
                    // Pixels are stored row by row, so the index is row * width + column.
                    int a = s[(top + fy) * sw + left + fx], b = f[fy * fw + fx];
                    // Only red, green and blue are compared, and alpha is ignored. A tolerance of
                    // 0 means an exact match.
                    if (Math.Abs(((a >> 16) & 0xFF) - ((b >> 16) & 0xFF)) > tolerance
                        || Math.Abs(((a >> 8) & 0xFF) - ((b >> 8) & 0xFF)) > tolerance
                        || Math.Abs((a & 0xFF) - (b & 0xFF)) > tolerance)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private static int[] GetPixels(Bitmap bmp)
        {
            // The bitmap is read as 32bppArgb whatever its own format, so each int holds one whole
            // pixel.
            var data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                var pixels = new int[bmp.Width * bmp.Height];
                for (int row = 0; row < bmp.Height; row++)
                {
                    // Stride can exceed Width * 4 because of padding, so rows are copied one at a
                    // time.
                    Marshal.Copy(data.Scan0 + row * data.Stride, pixels, row * bmp.Width, bmp.Width);
                }
                return pixels;
            }
            finally
            {
                // The bits are unlocked even when copying throws.
                bmp.UnlockBits(data);
            }
        }
    }
}
