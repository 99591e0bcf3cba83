/*
 * Carries the paths of files and folders dropped on a form; the array is kept as passed, not
 * copied.
 */
using System;

namespace FSLib.Windows.Forms
{
    /// <summary>
    /// 拖放到窗体上的文件和文件夹
    /// </summary>
    public class FileSystemDropEventArgs : EventArgs
    {
        public FileSystemDropEventArgs(string[] paths)
        {
            Paths = paths;
        }

        /// <summary>
        /// 接受的路径
        /// </summary>
        public string[] Paths { get; private set; }
    }
}
