/*
 * Wraps dwmapi: CanDwmEnabled reports whether desktop composition is on, and
 * DwmExtendFrameIntoClientArea extends a window's frame into its client area by the given margins.
 */
using System;

namespace FSLib.Windows.Win32
{
    /// <summary>
    /// DWM 的辅助方法
    /// </summary>
    public static class DwmHelper
    {
        /// <summary>
        /// DWM 合成是否存在且已开启
        /// </summary>
        public static bool CanDwmEnabled
        {
            // This returns false instead of throwing on systems where dwmapi is not available.
            get { return UnsafeNativeMethods.DwmApi.DwmIsCompositionEnabled(); }
        }

        /// <summary>
        /// 将窗口框架扩展到客户区
        /// </summary>
        internal static void DwmExtendFrameIntoClientArea(IntPtr hWnd, UnsafeNativeMethods.MARGINS margins)
        {
            UnsafeNativeMethods.DwmApi.DwmExtendFrameIntoClientArea(hWnd, ref margins);
        }
    }
}
