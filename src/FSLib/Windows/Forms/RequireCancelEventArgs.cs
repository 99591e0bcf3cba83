/*
 * Lets a handler refuse a requested cancel: CancelAccpted starts true, so the cancel goes ahead
 * unless a handler sets it to false.
 */
using System;

namespace FSLib.Windows.Forms
{
    /// <summary>
    /// 请求取消操作的事件数据
    /// </summary>
    public class RequireCancelEventArgs : EventArgs
    {
        public RequireCancelEventArgs()
        {
            CancelAccpted = true;
        }

        /// <summary>
        /// 是否接受取消，默认接受
        /// </summary>
        public bool CancelAccpted { get; set; }
    }
}
