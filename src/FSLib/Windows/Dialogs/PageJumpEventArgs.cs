/*
 * Carries the index of the page a wizard page asks to jump to, sent through RequestJumpPage.
 */
using System;

namespace FSLib.Windows.Dialogs
{
    /// <summary>
    /// 跳转页面的请求
    /// </summary>
    public class PageJumpEventArgs : EventArgs
    {
        public PageJumpEventArgs(int destinationPageIndex)
        {
            DestinationPageIndex = destinationPageIndex;
        }

        /// <summary>
        /// 目标页面的索引
        /// </summary>
        public int DestinationPageIndex { get; private set; }
    }
}
