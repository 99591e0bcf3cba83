namespace FSLib.Windows.Forms
{
    /// <summary>
    /// 后台工作方法所见的等待对话框
    /// </summary>
    public interface IWaitingDialog
    {
        void SetInformation(string text);

        void SetCount(string text);

        void SetTitle(string text);

        /// <summary>
        /// 设置进度，-1 为不确定进度
        /// </summary>
        void SetProgress(int value);

        /// <summary>
        /// 设置进度最大值，-1 为不确定进度
        /// </summary>
        void SetProgressMax(int value);

        /// <summary>
        /// 用户是否已请求取消；工作方法应检查它并返回
        /// </summary>
        bool CancelRequested { get; }

        /// <summary>
        /// 工作方法设置的结果数据
        /// </summary>
        object ResultData { get; set; }
    }
}
