using System.Windows.Controls;
using FolderEngine;
using FolderVisualizer.SpecialInfo;
using FolderVisualizer.SpecialInfoRule;

namespace FolderVisualizer.Factories
{
    public class SpecialInfoFactory
    {
        /// <summary>
        /// Überprüft die Regeln in Bezug auf die übergebene Datei (bzw. Ordner) durch, ob eine Spezial-Anzeige nötig wird. Ist dies der Fall, wird die Anzeige für die entsprechende Datei als UserControl zurückgegeben
        /// Ist keine spezielle Anzeige notwendig, wird NULL zurückgegeben.
        /// </summary>
        /// <param name="fileSystemItem">Datei bzw. Ordner welches mit den Regeln geprüft werden soll, ob eine Spezial-Anzeige notwendig wird.</param>
        /// <returns>Anzeige dass für die Datei bzw. den Ordner angezeigt werden soll.</returns>
        public static UserControl GetSpecialInfoUserControl(FileSystemItem fileSystemItem)
        {
            // Rules are tried in a fixed order and the first match wins, so an item matching
            // several rules always gets the earlier rule's view. Keep this order and rule set
            // identical to CheckForSpecialInfos. Null and the ".." entry are not screened out
            // here, so call that method first.
            var videoInfo = new VideoFileInfoRule();
            // Regel für Video-Dateien prüfen
            if (videoInfo.IsSupported(fileSystemItem))
            {
                return new VideoFileInfo(fileSystemItem);
            }
            // Regel für temporäre Dateien prüfen
            var tempFolderInfo = new TempFolderInfoRule();
            if (tempFolderInfo.IsSupported(fileSystemItem))
            {
                return new TempFolderInfo(fileSystemItem);
            }
            // Regel für Audio-Dateien prüfen
            var audioInfo = new AudioFileInfoRule();
            if (audioInfo.IsSupported(fileSystemItem))
            {
                return new AudioFileInfo(fileSystemItem);
            }
            // Regel für hiberfil.sys prüfen
            var hyperfilInfo = new HyperfilFileInfoRule();
            if (hyperfilInfo.IsSupported(fileSystemItem))
            {
                // The hiberfil.sys and pagefile.sys views take no item; the others are built from it.
                return new HyperfilFileInfo();
            }
            // Regel für pagefile.sys prüfen
            var pagefileInfoRule = new PagefileFileInfoRule();
            if (pagefileInfoRule.IsSupported(fileSystemItem))
            {
                return new PagefileFileInfo();
            }
            // Regel für Abbackup Dateien prüfen
            var abbackupInfoRule = new AbbackupFileInfoRule();
            if (abbackupInfoRule.IsSupported(fileSystemItem))
            {
                return new AbbackupFileInfo(fileSystemItem);
            }

            return null;
        }

        /// <summary>
        /// Überprüft die Regeln in Bezug auf die übergebene Datei (bzw. Ordner) durch, ob eine Spezial-Anzeige nötig wird. Ist dies der Fall, wird TRUE zurückgegeben.
        /// Ist keine spezielle Anzeige notwendig, wird FALSE zurückgegeben.
        /// </summary>
        /// <param name="fileSystemItem">Datei bzw. Ordner welches mit den Regeln geprüft werden soll, ob eine Spezial-Anzeige notwendig wird.</param>
        /// <returns>TRUE, wenn für die Datei bzw. den Ordner eine Spezial-Anzeige notwendig ist.</returns>
        public static bool CheckForSpecialInfos(FileSystemItem fileSystemItem)
        {
            // Null and the ".." entry never get a special view.
            if (fileSystemItem == null || fileSystemItem.Name.Equals(".."))
                return false;
            // Mirrors GetSpecialInfoUserControl rule for rule; a rule added there must be added
            // here too, or the two disagree.
            var videoInfo = new VideoFileInfoRule();
            // Regel für Video-Dateien prüfen
            if (videoInfo.IsSupported(fileSystemItem))
            {
                return true;
            }
            // Regel für temporäre Dateien prüfen
            var tempFolderInfo = new TempFolderInfoRule();
            if (tempFolderInfo.IsSupported(fileSystemItem))
            {
                return true;
            }
            // Regel für Audio-Dateien prüfen
            var audioInfo = new AudioFileInfoRule();
            if (audioInfo.IsSupported(fileSystemItem))
            {
                return true;
            }
            // Regel für hiberfil.sys prüfen
            var hyperfilInfo = new HyperfilFileInfoRule();
            if (hyperfilInfo.IsSupported(fileSystemItem))
            {
                return true;
            }
            // Regel für pagefile.sys prüfen
            var pagefileInfoRule = new PagefileFileInfoRule();
            if (pagefileInfoRule.IsSupported(fileSystemItem))
            {
                return true;
            }
            // Regel für Abbackup Dateien prüfen
            var abbackupInfoRule = new AbbackupFileInfoRule();
            if (abbackupInfoRule.IsSupported(fileSystemItem))
            {
                return true;
            }

            return false;
        }
    }
}
