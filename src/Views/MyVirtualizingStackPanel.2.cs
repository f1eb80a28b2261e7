using System.Windows.Controls;

namespace FolderVisualizer.Views {
  /// <summary>
  /// Makes the protected BringIndexIntoView callable, so a virtualized list can be scrolled to an
  /// index.
  /// </summary>
  public class MyVirtualizingStackPanel : VirtualizingStackPanel {
    public void BringIntoView(int index) {
      base.BringIndexIntoView(index);
    }
  }
}
