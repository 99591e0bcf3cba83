using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FSLib.Windows.Win32
{
    /// <summary>
    /// 本机消息的托管读取方法
    /// </summary>
    public static class ManagedApi
    {
        /// <summary>
        /// 读取 WM_COPYDATA 消息的 COPYDATASTRUCT：dwData 为 packedIndex，lpData 处的 cbData 个字节为 message
        /// </summary>
        public static void ReceivCopyData(ref Message m, out int packedIndex, out byte[] message)
        {
            var data = (UnsafeNativeMethods.COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(UnsafeNativeMethods.COPYDATASTRUCT));
            packedIndex = data.dwData.ToInt32();
            message = new byte[data.cbData];
            if (data.cbData > 0)
                Marshal.Copy(data.lpData, message, 0, data.cbData);
        }
    }
}
