using System.Threading;
using System.Windows;

namespace FolderVisualizer.Utils
{
    public static class WpfSingleInstance
    {
        private static Mutex s_instanceMutex;

        /// <summary>
        /// The first start takes the named mutex for its lifetime. A second start brings the running
        /// instance's window forward and ends itself. WPF loads StartupUri after Startup even when
        /// Shutdown was called, and StartupUri may not be set to null, so that navigation is
        /// cancelled: no main window is built.
        /// </summary>
        public static void Make(string name, Application app)
        {
            bool createdNew;
            s_instanceMutex = new Mutex(true, name, out createdNew);
            if (createdNew)
                return;

            App.SetForegroundWindow();
            app.Navigating += (sender, args) => args.Cancel = true;
            app.Shutdown();
        }
    }
}
