using System;
using AbGui.Controls.NotifyIcon;
using AbSettings;
using FolderVisualizer.Properties;

namespace FolderVisualizer
{
    /// <summary>
    /// Short names for what every part of the program uses: texts, balloons and settings.
    /// </summary>
    public static class C
    {
        public static Language L => Language.Instance;

        public static NotificationScheduler N => NotificationScheduler.Instance;

        public static Settings S => Settings.Default;

        public static string VersionInfo => S.AppVersion;

        /// <summary>
        /// Logs the error; the maker's bug-report server is not here.
        /// </summary>
        public static void ReportBug(Exception exception)
        {
            G.log(exception);
        }
    }
}
