/*
 * Declares the native structures and dwmapi entry points used by the DWM and WM_COPYDATA helpers.
 * Sequential layout keeps each struct's fields in the declared order, matching the Win32 MARGINS
 * and COPYDATASTRUCT layouts. The DwmIsCompositionEnabled wrapper turns an unsupported platform or
 * a missing library into false instead of an exception.
 */
using System;
using System.Runtime.InteropServices;

namespace FSLib.Windows.Win32
{
    /// <summary>
    /// 本机 API 声明
    /// </summary>
    internal static class UnsafeNativeMethods
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct MARGINS
        {
            public int cxLeftWidth;
            public int cxRightWidth;
            public int cyTopHeight;
            public int cyBottomHeight;

            /// <summary>
            /// Arguments go left, right, top, bottom, in the same order as the fields.
            /// </summary>
            public MARGINS(int left, int right, int top, int bottom)
            {
                cxLeftWidth = left;
                cxRightWidth = right;
                cyTopHeight = top;
                cyBottomHeight = bottom;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            /// <summary>
            /// This is the number of bytes stored at lpData; ManagedApi copies only that many.
            /// </summary>
            public int cbData;
            public IntPtr lpData;
        }

        internal static class DwmApi
        {
            /// <summary>
            /// DWM 合成是否开启；没有 DWM 的系统（Windows 以外）返回 false
            /// </summary>
            public static bool DwmIsCompositionEnabled()
            {
                // This check comes first so the import is never attempted on non-NT platforms.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                    return false;
                try
                {
                    bool enabled;
                    // The result counts only when the call returns S_OK (0) and reports
                    // composition as on; any failing HRESULT gives false.
                    return DwmIsCompositionEnabled(out enabled) == 0 && enabled;
                }
                catch (DllNotFoundException)
                {
                    // dwmapi.dll is absent on older Windows releases, so loading it throws instead
                    // of returning.
                    return false;
                }
                catch (EntryPointNotFoundException)
                {
                    return false;
                }
            }

            /// <summary>
            /// The import is private so callers go through the wrapper above and its exception
            /// handling.
            /// </summary>
            [DllImport("dwmapi.dll")]
            static extern int DwmIsCompositionEnabled([MarshalAs(UnmanagedType.Bool)] out bool enabled);

            /// <summary>
            /// Returns an HRESULT; margins is passed by ref because the native function takes a
            /// pointer.
            /// </summary>
            [DllImport("dwmapi.dll")]
            public static extern int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref MARGINS margins);
        }
    }
}
