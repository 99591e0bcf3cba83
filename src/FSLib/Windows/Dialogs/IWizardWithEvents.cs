/*
 * Extends the wizard page contract with events a page raises to report that its Prev, Next or
 * Cancel availability changed, or to ask for navigation or a jump to another page index.
 */
using System;

namespace FSLib.Windows.Dialogs
{
    /// <summary>
    /// 可以通知按钮状态变化和请求导航的向导页面
    /// </summary>
    public interface IWizardWithEvents : IWizard
    {
        event EventHandler CancelEnabledChagned;

        event EventHandler NextEnabledChanged;

        event EventHandler PrevEnabledChanged;

        event EventHandler RequestCancel;

        event EventHandler RequestGoNext;

        event EventHandler RequestGoPrev;

        event EventHandler<PageJumpEventArgs> RequestJumpPage;
    }
}
