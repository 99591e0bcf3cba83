using FSLib.Windows.Controls;

namespace FSLib.Windows.Dialogs
{
    /// <summary>
    /// 向导页面；页面须同时是控件
    /// </summary>
    public interface IWizard
    {
        /// <summary>
        /// 页面在左侧导航中的步骤，为 null 时不显示
        /// </summary>
        NavigationStep StepInfo { get; }

        /// <summary>
        /// 右下角文字
        /// </summary>
        string FooterText { get; }

        bool CheckCanPrev();

        bool CheckCanNext();

        bool CheckCanCancel();

        /// <summary>
        /// 后退，返回交给上一页的数据
        /// </summary>
        object GoPrev();

        /// <summary>
        /// 前进，返回交给下一页的数据
        /// </summary>
        object GoNext();

        /// <summary>
        /// 从下一页后退到本页时调用
        /// </summary>
        void ShowFromNext(object data);

        /// <summary>
        /// 从上一页前进到本页时调用
        /// </summary>
        void ShowFromPrev(object data);

        /// <summary>
        /// 跳转到本页时调用
        /// </summary>
        void ShowFromJump(object data);

        void Finish();

        void Cancel();
    }
}
