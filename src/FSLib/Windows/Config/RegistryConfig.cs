using System;
using FSLib.Config;
using Microsoft.Win32;

namespace FSLib.Windows.Config
{
    /// <summary>
    /// 基于注册表的设置存储；通过 Key 和 FSLib.Win32.Extensions 中的类型化方法读写值
    /// </summary>
    public class RegistryConfig : IConfig
    {
        /// <summary>
        /// 打开 root 下的子键 path（可写时自动创建），并以 root 与 path 组合的路径注册到 ConfigStorage
        /// </summary>
        public RegistryConfig(RegistryKey root, string path, bool writable)
        {
            ConfigStorage.RegisterConfigStorage(System.IO.Path.Combine(root.ToString(), path), this);
            Key = writable ? root.CreateSubKey(path) : root.OpenSubKey(path, false);
        }

        /// <summary>
        /// 打开的注册表键
        /// </summary>
        public RegistryKey Key { get; private set; }

        public bool Disposed { get; private set; }

        public void Dispose()
        {
            if (Disposed)
                return;
            if (Key != null)
                Key.Close();
            Disposed = true;
        }
    }
}
