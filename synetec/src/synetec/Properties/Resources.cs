/*
 * Loads the two eye pictures used to show or hide a password from this assembly's
 * synetec.Properties.Resources resources. Both getters share one ResourceManager and cast the
 * stored object to Bitmap.
 */
using System.Drawing;
using System.Resources;

namespace synetec.Properties
{
    /// <summary>
    /// 程序的图片资源（Resources.resx）
    /// </summary>
    internal class Resources
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("synetec.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// 睁眼：密码可见
        /// </summary>
        internal static Bitmap GetEyeOpenImage()
        {
            return (Bitmap)resourceManager.GetObject("EyeOpen");
        }

        /// <summary>
        /// 闭眼：密码隐藏
        /// </summary>
        internal static Bitmap GetEyeClosedImage()
        {
            return (Bitmap)resourceManager.GetObject("EyeClosed");
        }
    }
}
