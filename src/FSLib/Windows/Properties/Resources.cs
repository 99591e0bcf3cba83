/*
 * Reads the library's embedded bitmaps from FSLib.Windows.Properties.Resources through one
 * ResourceManager, created on first use. Each property calls GetObject on every read instead of
 * caching the image, and yields null when the name is missing.
 */
using System.Drawing;
using System.Resources;

namespace FSLib.Windows.Properties
{
    /// <summary>
    /// 类库的图像资源（Resources.resx）
    /// </summary>
    internal class Resources
    {
        static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            get { return _resourceManager ?? (_resourceManager = new ResourceManager("FSLib.Windows.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static Bitmap left { get { return (Bitmap)ResourceManager.GetObject("left"); } }

        internal static Bitmap right { get { return (Bitmap)ResourceManager.GetObject("right"); } }

        internal static Bitmap check { get { return (Bitmap)ResourceManager.GetObject("check"); } }

        internal static Bitmap delete_16 { get { return (Bitmap)ResourceManager.GetObject("delete_16"); } }
    }
}
