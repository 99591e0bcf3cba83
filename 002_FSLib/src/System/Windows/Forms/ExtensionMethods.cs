using System.Windows.Forms;

namespace System.Windows.Forms {
    public static class ExtensionMethods {
        public static void SelectLast(this ListBox box) {
            if (box != null && box.Items.Count > 0) {
                box.SelectedIndex = box.Items.Count - 1;
            }
        }

        public static void SelectFirst(this ListBox box) {
            if (box != null && box.Items.Count > 0) {
                box.SelectedIndex = 0;
            }
        }
    }
}
