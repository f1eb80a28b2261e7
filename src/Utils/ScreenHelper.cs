using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FolderVisualizer.Utils
{
    /// <summary>
    /// One monitor, in the screen's pixels.
    /// </summary>
    public class ScreenHelper
    {
        private ScreenHelper(Screen screen)
        {
            // WorkingArea leaves out the taskbar and is in device pixels, not WPF units.
            WorkingArea = screen.WorkingArea;
        }

        public Rectangle WorkingArea { get; }

        public static ScreenHelper Primary => new ScreenHelper(Screen.PrimaryScreen);

        public static IEnumerable<ScreenHelper> AllScreens()
        {
            // ToList fixes the monitor set at the time of the call.
            return Screen.AllScreens.Select(screen => new ScreenHelper(screen)).ToList();
        }
    }
}
