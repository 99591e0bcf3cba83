/*
 * Adds extension methods that move a ListBox selection to its first or last item, and that filter
 * a drag-and-drop file list into accepted folders and files.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;

namespace System.Windows.Forms {
    public static class ExtensionMethods {
        public static void SelectLast(this ListBox box) {
            if (box != null && box.Items.Count > 0) {
                // Count minus one is the last valid index, so three items select index 2; a null
                // or empty box is left unchanged.
                box.SelectedIndex = box.Items.Count - 1;
            }
        }

        public static void SelectFirst(this ListBox box) {
            if (box != null && box.Items.Count > 0) {
                box.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 取得拖放列表中可接受的项目：folder 时取文件夹，file 时取扩展名在 types 中的文件（types 为 null 时取所有文件）
        /// </summary>
        public static IEnumerable<string> GetAvailableFileItem(this DataObject data, bool folder, bool file, HashSet<string> types) {
            // Paths are yielded lazily, so the drop list is read only when the caller enumerates
            // the result.
            foreach (string path in data.GetFileDropList()) {
                if (Directory.Exists(path)) {
                    if (folder) yield return path;
                } else if (file && (types == null || types.Contains(Path.GetExtension(path)))) {
                    yield return path;
                }
            }
        }
    }
}
