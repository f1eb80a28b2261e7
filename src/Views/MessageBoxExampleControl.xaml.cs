/*
 * Exposes checkBox1's state and textBox1's text read-only, so a host can read them after showing
 * the control.
 */
using System.Windows.Controls;
using AbSettings;

namespace FolderVisualizer.Views {
    public partial class MessageBoxExampleControl : UserControl {
        public bool? Checked {
            get { return checkBox1.IsChecked; }
        }

        public string Text {
            get { return textBox1.Text; }
        }

        public MessageBoxExampleControl() {
            InitializeComponent();
        }
    }
}
