using System;
using System.Windows.Forms;
using System.Reflection;

namespace System.Windows.Forms
{
    public static class PictureBoxExtension
    {
        // 如果pic.Image是gif，可以通过以下方式使Gif动画运行或停止
        public static void AnimateGif(this PictureBox pb, bool isAnimate)
        {
            // Animate(bool) is a non-public PictureBox method, so the call depends on that
            // framework detail; if the method is not found, animateMethod is null.
            Type t = typeof(PictureBox);//通过反射
            MethodInfo animateMethod = t.GetMethod("Animate", BindingFlags.Instance | BindingFlags.NonPublic
            , null, new Type[] { typeof(bool) }, new ParameterModifier[] { new ParameterModifier(1) });
            animateMethod.Invoke(pb, new object[] { isAnimate });
        }

        public static void ClearImage(this PictureBox pb)
        {
            // The previous image is not disposed here.
            pb.Image = null;
        }
    }
}
