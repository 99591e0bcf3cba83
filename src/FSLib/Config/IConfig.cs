using System;

namespace FSLib.Config
{
    /// <summary>
    /// 设置存储
    /// </summary>
    public interface IConfig : IDisposable
    {
        /// <summary>
        /// 存储是否已释放
        /// </summary>
        bool Disposed { get; }
    }
}
