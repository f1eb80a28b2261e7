using System;
using System.ComponentModel;
using FolderEngine;

namespace FolderVisualizer.Models
{
    /// <summary>
    /// Sent once per found item: the drive item as Root, its path and its total size.
    /// </summary>
    public class ItemAddedEventArgs
    {
        public FileSystemItem Root;
        public string RootPath;
        public FileSystemItem Entry;
        public long DriveSize;
        public long TotalComputerSize;
    }


    /// <summary>
    /// Scanner für ein Laufwerk.
    /// Gibt einen Pfad an, der Laufwerk, und der Rest mit FileSystemItem.GetChildren() zu bewerkstelligen
    /// Es werden Resultate übergeben via Events, eins für das Laufwerk selbst, eins für die Dateien auf dessen
    /// sowie ein weiter um Informationen zurückzugeben
    /// </summary>

    /// <summary>
    /// delegate-Deklaration für das EventHandler()-Event bei Update des FileSystemItem (das Drive in dem Fall)
    /// </summary>
    public delegate void ItemAddedEventHandler(ItemAddedEventArgs args);

    public delegate void ScanningFinishedEventHandler(DriveScanner driveScanner);
    public delegate void StatusChangedEventHandler(string newStatus);
    /// <summary>
    /// Events start with an empty handler, so raising them needs no null check.
    /// </summary>
    public class DriveScanner
    {
        #region Events

        /// <summary>
        /// Event, wenn eine Datei beim Scannen gefunden wurde
        /// </summary>
        public event ItemAddedEventHandler OnItemAdded = delegate { };
        /// <summary>
        /// Event, wenn das Scannen für das Drive beendet wurde
        /// </summary>
        public event ScanningFinishedEventHandler OnScanningFinished = delegate { };

        /// <summary>
        /// Wird gerufen, sobald sich der Status für das Drive geändert hat
        /// </summary>
        public event StatusChangedEventHandler OnStatusChanged = delegate { };

        #endregion

        private SearchEngine _searchEngine;

        /// <summary>
        /// Ein BackgroundWorker, der für die Verzeichnis und Dateienzuweisung bestimmt ist
        /// </summary>
        private readonly BackgroundWorker _searchEngineBackgroundWorker;

        private bool Filter(object o)
        {
            var f = (FileSystemItem) o;
            return f.FileSystemItemType == FileSystemItemTypeEnum.Drive;
        }


        public FileSystemItem FileSystemItem { get; set; }

        public bool IsScanning { get; set; }

        /// <summary>
        /// Übergeben wird immer ein FileSystemItem mit Type = FileSystemItemTypeEnum.Drive
        /// </summary>
        /// <param name="fsi"></param>
        /// <exception cref="ArgumentNullException">Wenn fsi NULL ist</exception>
        public DriveScanner(FileSystemItem fsi)
        {
            _searchEngine = new SearchEngine();
            if (fsi == null)
            {
                throw new ArgumentNullException("fsi");
            }
            FileSystemItem = fsi;
            // The drive item's Status is the visible progress text; it is rewritten during the
            // scan and again on completion.
            FileSystemItem.Status = Language.Instance.StatusNotScanned;
            _searchEngineBackgroundWorker = new BackgroundWorker();
            _searchEngineBackgroundWorker.DoWork += DoBackgroundWork;
            _searchEngineBackgroundWorker.WorkerSupportsCancellation = true;
            _searchEngineBackgroundWorker.RunWorkerCompleted += BackgroundWorkerFinished;
        }

        /// <summary>
        /// Runs on the thread that called RunWorkerAsync. IsScanning is reset and Status reads
        /// completed even when the scan failed; the error is then rethrown there and
        /// OnScanningFinished is not raised.
        /// </summary>
        private void BackgroundWorkerFinished(object sender, RunWorkerCompletedEventArgs e)
        {
            IsScanning = false;
            FileSystemItem.Status = Language.Instance.ScanCompleted;
            if (e.Error != null)
            {
                throw e.Error;
            }
            OnScanningFinished(this);
        }

        /// <summary>
        /// Background-Worker der für das Auflisten der Verzeichnisse zuständig ist
        /// </summary>
        /// <param name="sender">BGW</param>
        /// <param name="e">EventArgs (Startpfad um Daten zurückzugeben)</param>
        private void DoBackgroundWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread, so OnItemAdded handlers and Status changes happen off the
            // UI thread.
            IsScanning = true;
            // Startpfad kommt via Argument
            var path = (string) e.Argument;
            // Wieviel Bytes haben wir bereits gescannt?
            ulong totalScanned = 0;
            // Zuletzt berechneter Prozentsatz
            double totalPercentage = 0;

            ulong totalNeed = 0;
            double actPercentage = 0;
            // Used space counts as 100%. If it is zero the ratio becomes infinity or NaN.
            totalNeed = Convert.ToUInt64(FileSystemItem.TotalSize - FileSystemItem.FreeSpace);

            foreach (var item in _searchEngine.FindAllFilesIn(path))
            {
                // Every found item is parented directly to the drive item, whatever folder it lies
                // in.
                item.Parent = FileSystemItem;
                
                var args = new ItemAddedEventArgs
                            {
                                RootPath = FileSystemItem.FullPath,
                                Entry = item, 
                                DriveSize = Convert.ToInt64(FileSystemItem.TotalSize),//TotalSpace bereits in Bytes umgewandelt
                                Root = FileSystemItem
                            };
                
                totalScanned += item.Size;
                // E.g. 50 GB scanned of 200 GB used gives 0.25, shown as 25% in the current
                // culture's percent format.
                actPercentage = ((double)totalScanned / (double)totalNeed);
                // Sizes are unsigned, so the ratio never drops; the check only skips items that
                // add no bytes.
                if (actPercentage > totalPercentage)
                {
                    // Ratios above 1.001 are shown as 100%.
                    FileSystemItem.Status = actPercentage > 1.001 ? string.Format(Language.Instance.StatusPercentageScanned, 1.ToString("P")) : string.Format(Language.Instance.StatusPercentageScanned, actPercentage.ToString("P"));
                }
                totalPercentage = actPercentage;

                OnItemAdded(args);
            }

            IsScanning = false;
        }

        /// <summary>
        /// Startet den Scanner in einem separatem Thread, ruft später wenn fertig
        /// gescannt wurde <see cref="OnScanningFinished"/>.
        /// Wenn noch nicht fertig gescannt wurde, tut diese Funktion gar nichts 
        /// </summary>
        public void StartScanIn(string drive)
        {
            // Blank paths and calls while a scan is running are ignored, not queued.
            if (string.IsNullOrWhiteSpace(drive))
                return;
            // if already scanning don't start new scan
            if (_searchEngineBackgroundWorker.IsBusy)
                return;
            // Startpfad überträgt der BackgroundWorker via die Variable drive
            _searchEngineBackgroundWorker.RunWorkerAsync(drive);
        }

        /// <summary>
        /// Damit wird das äussere Gerüst angezeigt (z.B. im Combobox)
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The first two characters of the drive name, e.g. "C:" from "C:\"; a name shorter
            // than two characters throws.
            return FileSystemItem.Name.Substring(0, 2);
        }
    }
}
