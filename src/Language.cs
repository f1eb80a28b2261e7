/*
 * Holds every user-visible UI string as a bindable property, with English text in each
 * DefaultValue attribute and German text in each German attribute. Each constructed instance fills
 * its properties through LanguageFactory.FillInstance and re-fills them whenever
 * G.CurrentLanguageChanged fires. After each fill it raises PropertyChanged for every public
 * property, so bound views re-read the new text. WriteLanguageFiles runs the other way: it gathers
 * the attribute texts and merges them into the default and German .lang files. The last group of
 * methods builds language-suffixed property names and reads those properties from C.S by
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using AbFlexTrans;
using AbGui.Converters;
using AbSettings;
using AbSettingsKeeper;
using AbSettingsKeeper.Managers;
using FolderVisualizer.Properties;


namespace FolderVisualizer
{
    /// <summary>
    /// Acts as a binding source: views bind to its properties, and a language switch refreshes them
    /// all at once through PropertyChanged.
    /// </summary>
    public class Language : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Computed on each read, so it is never filled from a language file. It is still notified
        /// on every refresh because m_properties includes it.
        /// </summary>
        public string VersionInfo => "Version: " + C.VersionInfo;

        /// <summary>
        /// Backing store for the singleton. Every constructor call overwrites it, so the most
        /// recently constructed instance is the one Instance returns.
        /// </summary>
        private static Language _instance;

        public static Language Instance
        {
            // Lazily creates the instance on first access. The constructor has already assigned
            // _instance, so the assignment here stores the same object.
            get
            {
                if (_instance == null)
                {
                    _instance = new Language();
                    // This handler is added on top of the one the constructor registers. It
                    // re-fills whatever _instance holds at the moment the event fires.
                    G.CurrentLanguageChanged += delegate
                    {
                        LanguageFactory.FillInstance(typeof(Language), _instance, "");
                        _instance.allPropertyChanged();
                    };
                }
                return _instance;
            }
            private set { _instance = value; }
        }

        /// <summary>
        /// The static constructor runs before the first instance is created or any static member is
        /// used. That ensures the converter already has this type as its default before any binding
        /// applies a conversion.
        /// </summary>
        static Language()
        {
            StringToLocalizedStringFormatConverter.DefaultLanguageTypeToApplyToConversions = typeof(Language);
        }

        public LanguageInfo LanguageInfo => G.Language;

        /// <summary>
        /// Matches only the exact code "en" after lowercasing. "EN" gives true, while "en-US"
        /// becomes "en-us" and gives false. A null culture name gives false through the
        /// IsNullOrEmpty guard.
        /// </summary>
        public bool IsEnglish()
        {
            return !string.IsNullOrEmpty(GetLanguageShortLettersLowercase())
                   && GetLanguageShortLettersLowercase() == "en";
        }

        /// <summary>
        /// Works like IsEnglish but for "de". For example, "DE" gives true and "de-DE" gives false.
        /// </summary>
        public bool IsGerman()
        {
            return !string.IsNullOrEmpty(GetLanguageShortLettersLowercase())
                   && GetLanguageShortLettersLowercase() == "de";
        }

        /// <summary>
        /// Reads the code through Instance, so calling this can create the singleton as a side
        /// effect.
        /// </summary>
        public static bool IsGermanStatic()
        {
            return !string.IsNullOrEmpty(Instance.GetLanguageShortLettersLowercase())
                   && Instance.GetLanguageShortLettersLowercase() == "de";
        }

        /// <summary>
        /// Returns null when either G.Language or its culture name is null. The callers treat that
        /// as "no language", and the link methods below turn it into an empty suffix.
        /// </summary>
        public string GetLanguageShortLettersLowercase()
        {
            if (G.Language == null || G.Language.LanguageCultureName == null)
                return null;
            return G.Language.LanguageCultureName.ToLower();
        }

        #region language attributes

        /// <summary>
        /// The field initializer runs before the constructor body, so the list exists when the
        /// constructor first calls allPropertyChanged. It holds every public instance property,
        /// including the read-only ones: VersionInfo, LanguageInfo and HasManual.
        /// </summary>
        private string[] m_properties =
            typeof(Language).GetProperties(BindingFlags.Instance | BindingFlags.Public).Select(item => item.Name)
                .ToArray();

        #endregion

        #region Constructor & Debug

        /// <summary>
        /// Order matters here. The instance is filled first and then notified, so listeners see
        /// filled values. Registering as _instance makes this object the singleton even when it was
        /// created directly instead of through Instance.
        /// </summary>
        public Language()
        {
            LanguageFactory.FillInstance(typeof(Language), this, "");
            allPropertyChanged();
            _instance = this;
            // Each constructed instance subscribes, so every live instance re-fills itself and
            // re-notifies whenever the language changes.
            G.CurrentLanguageChanged += delegate
            {
                LanguageFactory.FillInstance(typeof(Language), this, "");
                allPropertyChanged();
            };
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// The null check keeps an instance with no listeners from throwing when notifications are
        /// raised.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Raises one PropertyChanged per name in m_properties, in reflection order. This avoids
        /// tracking which properties actually changed.
        /// </summary>
        private void allPropertyChanged()
        {
            foreach (var prop in m_properties)
            {
                NotifyPropertyChanged(prop);
            }
        }

        #endregion

        /// <summary>
        /// Syncs every writable string property with G.Language and then merges the attribute texts
        /// into the .lang files. With fromApplication false, the language manager is also
        /// initialized from an INI-backed settings keeper named after G.S.AppName, inside the loop.
        /// Any exception is logged and rethrown. In that case the final allPropertyChanged is
        /// skipped, and listeners are not told about values already changed in the loop.
        /// </summary>
        public void WriteLanguageFiles(bool fromApplication = false)
        {
            try
            {
                Dictionary<string, string> EnglishAttributeEntries = new Dictionary<string, string>();
                Dictionary<string, string> GermanAttributeEntries = new Dictionary<string, string>();

                foreach (var prop in m_properties)
                {
                    // Skips properties that are not strings or have no setter, such as
                    // VersionInfo, LanguageInfo and HasManual. Only settable string properties
                    // reach the file dictionaries.
                    if (typeof(Language).GetProperty(prop).PropertyType != typeof(string)
                        || !typeof(Language).GetProperty(prop).CanWrite)
                        continue;

                    // Overwrites the property with the entry G.Language holds under the property's
                    // own name. The value read back below is therefore the current language's
                    // text, not the one FillInstance set earlier.
                    typeof(Language).GetProperty(prop).SetValue(this, G.Language.GetEntry(prop), null);

                    if (!fromApplication)
                    {
                        LanguageManager.InitializeLanguageManager(new SettingsKeeper(ManagerType.INI, G.S.AppName, true));
                        LanguageManager.Instance.GetSupportedLanguages();
                    }

                    // English/Default
                    string propertyValue = (string)typeof(Language).GetProperty(prop).GetValue(this, null);
                    // A property without attributes, such as SocialMessage or SocialTitle, gets an
                    // empty array here. It is then left out of both files, and its value comes
                    // only from the language entry.
                    object[] myDefaultValues =
                        typeof(Language).GetProperty(prop).GetCustomAttributes(typeof(DefaultValueAttribute), false);

                    object[] myGermanValues =
                        typeof(Language).GetProperty(prop).GetCustomAttributes(typeof(GermanAttribute), false);

                    string propertyDefaultValue = null;
                    // Runs only when there is exactly one DefaultValue attribute. The English
                    // dictionary always receives the attribute text, never the current-language
                    // value. For example, Others is stored as "Others" even when the German text
                    // "Sonstiges" is loaded.
                    if (myDefaultValues.Length == 1)
                    {
                        DefaultValueAttribute dattr = ((DefaultValueAttribute)myDefaultValues[0]);
                        propertyDefaultValue = (string)dattr.Value;
                        // Fills a property that the current language left empty with its English
                        // default. For example, a missing Scanner entry becomes "Rescan".
                        // Buy_NoText has an empty default, so it stays empty even after this
                        // replacement.
                        if (string.IsNullOrEmpty(propertyValue))
                        {
                            G.log(string.Format("PROPERTY {0} NOT SET! Replacing with DefaultValue ", propertyDefaultValue));
                            typeof(Language).GetProperty(prop).SetValue(this, propertyDefaultValue, null);
                        }
                        EnglishAttributeEntries.Add(prop, propertyDefaultValue);
                    }
                    // Collects the German attribute text on its own, so a property can end up in
                    // one dictionary without the other.
                    if (myGermanValues.Length == 1)
                    {
                        GermanAttributeEntries.Add(prop, ((GermanAttribute)myGermanValues[0]).Value);
                    }
                }
                // The files are written only after every property has been visited, so a failure
                // mid-loop writes no file at all.
                writeAttributeValuesToLangFiles(EnglishAttributeEntries, GermanAttributeEntries);
            }
            catch (Exception ex)
            {
                G.log(ex.Message);
                throw;
            }
            allPropertyChanged();
        }

        /// <summary>
        /// Merges each dictionary into its matching .lang file under the working directory's lang
        /// folder. The merged result is saved two directory levels above the working directory, not
        /// back into the file that was read. A language is skipped entirely when its dictionary is
        /// empty or its source file does not exist.
        /// </summary>
        private void writeAttributeValuesToLangFiles(Dictionary<string, string> EnglishAttributeEntries, Dictionary<string, string> GermanAttributeEntries)
        {
            // Path.Combine is given one already-concatenated string, so it returns that string
            // unchanged. The backslash separators are hard-coded in the literal.
            string englishFileName = System.IO.Path.Combine(new[] { System.IO.Directory.GetCurrentDirectory() + @"\lang\default.lang" });
            if (EnglishAttributeEntries.Count > 0 && System.IO.File.Exists(englishFileName))
            {
                LanguageInfo li = AbFlexTrans.AbFlexTrans.LoadFromFile(englishFileName);
                foreach (var item in EnglishAttributeEntries)
                {
                    // The suffix test ignores case. A key ending in "immutable" or "nochange"
                    // keeps any non-empty text the file already has, and the attribute text is
                    // added only when the file lacks a value. All other keys are overwritten with
                    // the attribute text.
                    if (item.Key.ToLower().EndsWith("immutable") || item.Key.ToLower().EndsWith("nochange"))
                    {
                        string item_value = li.GetEntry(item.Key);
                        if (String.IsNullOrEmpty(item_value))
                            li.Entries.Add(item.Key, item.Value);
                    }
                    else
                    {
                        // The indexer adds a new key or replaces an existing one, so attribute
                        // changes always win for ordinary keys.
                        li.Entries[item.Key] = item.Value;
                    }

                }

                // A relative path, resolved against the working directory at the time of the
                // write.
                string langFile = "../../default.lang";
                AbFlexTrans.AbFlexTrans.WriteToFile(li, langFile);
            }

            // Same merge as the English block, using de.lang and the German attribute texts.
            string germanFileName = System.IO.Path.Combine(new[] { System.IO.Directory.GetCurrentDirectory() + @"\lang\de.lang" });
            if (GermanAttributeEntries.Count > 0 && System.IO.File.Exists(germanFileName))
            {
                LanguageInfo li = AbFlexTrans.AbFlexTrans.LoadFromFile(germanFileName);

                foreach (var item in GermanAttributeEntries)
                {
                    // Uses the same case-insensitive suffix rule as the English block, so
                    // protected keys keep any existing non-empty German translation.
                    if (item.Key.ToLower().EndsWith("immutable") || item.Key.ToLower().EndsWith("nochange"))
                    {
                        string item_value = li.GetEntry(item.Key);
                        if (String.IsNullOrEmpty(item_value))
                            li.Entries.Add(item.Key, item.Value);
                    }
                    else
                    {
                        li.Entries[item.Key] = item.Value;
                    }
                }
                // Written next to the English output, two levels above the working directory.
                string langFile = "../../de.lang";
                AbFlexTrans.AbFlexTrans.WriteToFile(li, langFile);
            }
        }

        #endregion

		
        #region Language-Strings 
        /// <summary>
        /// Has no attributes, so WriteLanguageFiles never writes it to a file. Its text comes only
        /// from the loaded language entry of the same name.
        /// </summary>
        public string SocialMessage { get; set; }

        public string SocialTitle { get; set; }

        [DefaultValue("Others"), German("Sonstiges")]
        public string Others { get; set; }

        [DefaultValue("Computer"), German("Computer")]
        public string Computer { get; set; }

        [DefaultValue("Minimize"), German("Minimieren")]
        public string Minimize { get; set; }

        [DefaultValue("Settings"), German("Einstellungen")]
        public string SettingsTitle { get; set; }

        [DefaultValue("Name"), German("Name")]
        public string Name { get; set; }

        [DefaultValue("Size"), German("Größe")]
        public string Size { get; set; }

        [DefaultValue("Drive"), German("Laufwerk")]
        public string DriveNameLabel { get; set; }

        [DefaultValue("Capacity"), German("Kapazität")]
        public string CapacityLabel { get; set; }

        [DefaultValue("Free memory"), German("Freier Speicher")]
        public string FreeMemoryLabel { get; set; }

        [DefaultValue("Used memory"), German("Belegter Speicher")]
        public string UsedMemoryLabel { get; set; }

        [DefaultValue("Rescan"), German("Scannen")]
        public string Scanner { get; set; }

        [DefaultValue("Status"), German("Status")]
        public string StatusLabel { get; set; }

        [DefaultValue("Not yet scanned."), German("Noch nicht gescannt.")]
        public string StatusNotScanned { get; set; }

        /// <summary>
        /// The {0} placeholder is filled by a string.Format caller. For example, formatting with
        /// "42%" gives "42% scanned...".
        /// </summary>
        [DefaultValue("{0} scanned..."), German("{0} gescannt...")]
        public string StatusPercentageScanned { get; set; }

        [DefaultValue("Scan completed"), German("Scanvorgang beendet")]
        public string ScanCompleted { get; set; }

        [DefaultValue("Graphical View"), German("Grafische Ansicht")]
        public string GraphicalView { get; set; }

        [DefaultValue("Listview"), German("Listenansicht")]
        public string ListView { get; set; }

        [DefaultValue("Files and Folders"), German("Dateien und Ordner")]
        public string FilesAndFolders { get; set; }

        [DefaultValue("Folder-View"), German("Ordner-Ansicht")]
        public string FolderDrawerText { get; set; }

        /// <summary>
        /// The English text embeds "\n\r" pairs as line breaks, and the German text does the same.
        /// </summary>
        [DefaultValue("To navigate in the graphical view, please use this window.\n\r\n\r It opens through clicking on \"Folder-View\""), German("Zur Navigation in der grafischen Übersicht nutzen Sie bitte dieses Fenster.\n\r\n\r Es öffnet sich durch einen Klick auf \"Ordner-Ansicht\".")]
        public string InfoText { get; set; }
        
        [DefaultValue("Welcome to FolderVisualizer"), German("Willkommen zum FolderVisualizer")]
        public string WelcomeText { get; set; }

        [DefaultValue("Automatic Search"), German("Automatische Suche")]
        public string AutomaticSearch { get; set; }

        [DefaultValue("Manual Search"), German("Manuelle Suche")]
        public string ManualSearch { get; set; }

        [DefaultValue("for memory hogs"), German("nach Speicherfressern")]
        public string SpaceWastingFiles { get; set; }

        [DefaultValue("Overview"), German("Übersicht")]
        public string OverviewHeader { get; set; }

        [DefaultValue("Top 100"), German("Top 100")]
        public string Top100Header { get; set; }

        [DefaultValue("Name"), German("Name")]
        public string Top100Name { get; set; }

        [DefaultValue("Location"), German("Speicherort")]
        public string Top100Location { get; set; }

        [DefaultValue("Size"), German("Größe")]
        public string Top100Size { get; set; }

        [DefaultValue("Percentage"), German("Prozent")]
        public string Top100Percentage { get; set; }

        [DefaultValue("Type"), German("Typ")]
        public string Top100Type { get; set; } 

        [DefaultValue("File Types"), German("Dateitypen")]
        public string FileTypeHeader { get; set; }

        [DefaultValue("Name"), German("Name")]
        public string FileTypeName { get; set; }

        [DefaultValue("Count"), German("Anzahl")]
        public string FileTypeCount { get; set; }

        [DefaultValue("Location"), German("Speicherort")]
        public string FileTypeLocation { get; set; }

        [DefaultValue("Size"), German("Größe")]
        public string FileTypeSize { get; set; }

        [DefaultValue("Percentage"), German("Prozent")]
        public string FileTypePercentage { get; set; }

        [DefaultValue("Audio-Files"), German("Audio-Dateien")]
        public string FileTypesAudio { get; set; }

        [DefaultValue("Video-Files"), German("Video-Dateien")]
        public string FileTypesVideo { get; set; }

        [DefaultValue("Other Files"), German("Andere Dateien")]
        public string FileTypesOther { get; set; }

        [DefaultValue("Image-Files"), German("Bild-Dateien")]
        public string FileTypesPictures { get; set; }

        [DefaultValue("Documents"), German("Dokumente")]
        public string FileTypesDocuments { get; set; }

        [DefaultValue("Compressed Files"), German("Komprimierte Dateien")]
        public string FileTypesCompressed { get; set; }

        [DefaultValue("Overview"), German("Übersicht")]
        public string FileTypesOverview { get; set; }

        [DefaultValue("This file is a Backupfile created by Obrotia Backup."), German("Bei dieser Datei handelt es sich um Sicherungsdateien von Obrotia Backup.")]
        public string SpecialAbbackupFileInfo { get; set; }

        [DefaultValue("Hint: You can delete this file, if you are feeling certain that you won't need that backup anymore."), German("Tipp: Diese Datei können Sie löschen, falls Sie sich sicher sind, dass Sie die Sicherung nicht mehr benötigen.")]
        public string SpecialAbbackupFileInfoTip { get; set; }

        [DefaultValue("This file is an audio file, e.g. a song or an audiobook."), German("Bei dieser Datei handelt es sich um eine Audio-Datei, bspw. ein Lied oder ein Hörbuch.")]
        public string SpecialAudioFileInfo { get; set; }

        [DefaultValue("Hint: You may delete this file, if you are feeling certain that you won't listen to this song or audiobook anymore."), German("Tipp: Diese Dateien können Sie löschen, falls Sie sich sicher sind, dass Sie das Lied oder das Hörbuch nicht mehr hören möchten.")]
        public string SpecialAudioFileInfoTip { get; set; }

        [DefaultValue("This file is a special cache file for hibernation of Windows. You cannot delete this file."), German("Bei dieser Datei handelt es sich um eine Auslagerungsdatei für den Ruhezustand von Windows. Sie kann nicht gelöscht werden.")]
        public string SpecialHyperfilFileInfo { get; set; }

        [DefaultValue("This is the pagefile for Windows. You cannot delete this file."), German("Bei dieser Datei handelt es sich um die allgemeine Auslagerungsdatei für Windows. Sie kann nicht gelöscht werden.")]
        public string SpecialPagefileFileInfo { get; set; }

        [DefaultValue("This folder contains all temporary files or folders created by applications or Windows itself."), German("Dieser Ordner beinhaltet von Anwendungen und Windows temporär erstellte Dateien.")]
        public string SpecialTempFolderInfo { get; set; }

        [DefaultValue("Hint: You can delete this folder on a regular base, to gain additional free space."), German("Tipp: Den Ordner können Sie im Regelfall regelmäßig leeren, um zusätzlichen Speicherplatz zu gewinnen.")]
        public string SpecialTempFolderInfoTip { get; set; }

        [DefaultValue("This file is a large video file, e.g. a movie."), German("Bei dieser Datei handelt es sich um eine große Video-Datei, beispielsweise um einen Film.")]
        public string SpecialVideoFileInfo { get; set; }

        [DefaultValue("If you are feeling certain that you won't watch this movie again, you can safely delete this file."), German("Tipp: Diese Datei können Sie löschen, wenn Sie sich sicher sind, dass Sie den Film nicht mehr betrachten möchten.")]
        public string SpecialVideoFileInfoTip { get; set; }

        [DefaultValue("Click here to open the containing folder."), German("Klicken Sie hier, um den Ordner mit der Datei zu öffnen.")]
        public string OpenFolderWithFile { get; set; }

        [DefaultValue("Click here to open the folder."), German("Klicken Sie hier, um den Ordner zu öffnen.")]
        public string OpenFolder { get; set; }

        [DefaultValue("Open in folder"), German("Im Ordner anzeigen")]
        public string OpenInFolder { get; set; }

        [DefaultValue("Copy path"), German("Pfad kopieren")]
        public string CopyPath { get; set; }

        [DefaultValue("Fileinfo"), German("Dateiinfo")]
        public string FileInfo { get; set; }

        [DefaultValue("Backup"), German("Sicherung")]
        public string Sicherung { get; set; }

        [DefaultValue("Email and Internet"), German("Email und Internet")]
        public string email { get; set; }

        [DefaultValue("Optional backup-settings"),German("Optionale Backup Einstellungen")]
        public string BackupSettings { get; set; }

        [DefaultValue("Version 1.0.0.0"), German("Version 1.0.0.0")]
        public string Version { get; set; }

        [DefaultValue("Rate now Folder Visualizer"), German("Bewerten Sie jetzt Folder Visualizer")]
        public string RateString { get; set; }

        [DefaultValue("Backward"), German("Zurück")]
        public string Backward { get; set; }

        [DefaultValue("Forward"), German("Weiter")]
        public string Forward { get; set; }

        [DefaultValue("Compression"), German("Kompression")]
        public string Compression { get; set; }

        [DefaultValue("On"), German("Ein")]
        public string On { get; set; }

        [DefaultValue("Off"), German("Aus")]
        public string Off { get; set; }

        [DefaultValue("No password protect"), German("Kein Passwortschutz")]
        public string NoProtect { get; set; }

        [DefaultValue("Target  directory"), German("Zielordner")]
        public string TargetDir { get; set; }

        [DefaultValue("Securing name"),German("Sicherungsname")]
        public string SecuringName { get; set; }

        [DefaultValue("Protecting password"),German("Passwort Schutz")]
        public string ProtectPassword { get; set; }

        /// <summary>
        /// Both texts equal the key name, so the files receive the literal "BugPopupText" until a
        /// translation replaces it.
        /// </summary>
        [DefaultValue("BugPopupText"), German("BugPopupText")]
        public string  BugPopupText { get; set; }
        
        [DefaultValue("The error report was successfully submitted. We'll try to fix it as soon as possible."),German("Der Fehlerbericht ist angekommen. Wir versuchen die Ursache so schnell wie möglich zu beheben!")]
        public string  ThanksForReportingBug { get; set; }

        [DefaultValue("Ignore this version"), German("Diese Version ignorieren")]
        public string IgnoreVersion { get; set; }
        
        [DefaultValue("Send bug report"), German("Fehlerbericht senden")]
        public string SendBugReport { get; set; }

        [DefaultValue("Close"), German("Schließen")]
        public string Close { get; set; }

        [DefaultValue("Try again"), German("Noch einmal versuchen")]
        public string TryAgain { get; set; }

        [DefaultValue("The Template"),German("Die Vorlage")]
        public string Bildersuche { get; set; }

        [DefaultValue("Free Update available!"),German("Kostenloses Update verfügbar!")]
        public string UpdateAvailable { get; set; }

        [DefaultValue("NotifyButton1"), German("NotifyButton1")]
        public string NotifyButton1 { get; set; }

        [DefaultValue("NotifyButton2"), German("NotifyButton2")]
        public string  NotifyButton2 { get; set; }

        /// <summary>
        /// Both {0} slots take the same argument. For example, formatting with "Editor" names
        /// "Editor" twice.
        /// </summary>
        [DefaultValue("The application {0} is running. Do you want to terminate it and open {0} again?"), German("Die Anwendung {0} läuft noch. Wollen Sie diese beenden und {0} erneut öffnen?")]
        public string IsRunning { get; set; }

        [DefaultValue("Sorry, the 30 days test period is up. Please buy the full version if you would like to continue using it."), German("Die 30 Tage der Testversion sind abgelaufen. Bitte kaufen Sie das Programm, wenn Sie es weiter verwenden wollen.")]
        public string Sorry30daysUp { get; set; }

        [DefaultValue("Generate .lang files"), German(".lang Dateien generieren")]
        public string GenerateLanguageFiles { get; set; }

        [DefaultValue("copy .lang changes to Language.cs"), German(".lang Datei-Änderungen in Language.cs kopieren")]
        public string LanguageToLang { get; set; }
        
        [DefaultValue("Manual"), German("Handbuch")]
        public string MainWindow_Manual { get; set; }

        [DefaultValue("Manual"), German("Handbuch")]
        public string Manual { get; set; }

        [DefaultValue("Settings"), German("Einstellungen")]
        public string MainWindow_Settings { get; set; }
        
        [DefaultValue("Close"), German("Schließen")]
        public string MainWindow_Close { get; set; }

        [DefaultValue("Next"), German("Weiter")]
        public string Next { get; set; }

        [DefaultValue("Yes"), German("Ja")]
        public string MsgBox_Yes { get; set; }

        [DefaultValue("No"), German("Nein")]
        public string MsgBox_No { get; set; }

		[DefaultValue("OK"), German("OK")]
		public string MsgBox_OK { get; set; }

		[DefaultValue("Cancel"), German("Abbrechen")]
        public string MsgBox_Cancel { get; set; }

        [DefaultValue("Settings"), German("Einstellungen")]
        public string SettingsView_Title { get; set; }
        
        [DefaultValue("Language"), German("Sprache")]
        public string SettingsView_Language { get; set; }

        [DefaultValue("Search for update"), German("Jetzt nach Updates suchen")]
        public string SettingsView_CheckForUpdates { get; set; }

        [DefaultValue("Automatically find updates"), German("Automatisch Updates suchen")]
        public string SettingsView_AutomaticallyLookForUpdates { get; set; } 

        [DefaultValue("Please donate!"), German("Bitte Spenden Sie!")]
        public string Buy_Title { get; set; }

        [DefaultValue("Obrotia FolderVisualizer is free but if you use it regularly then we expect a small tip. \r\n\r\nPlease help us to improve FolderVisualizer by giving us a small tip. Afterwards you will automatically receive \"FolderVisualizer Plus\", a version without this dialog and with the possibility to rightclick on any folder to visualize it."), German("Der FolderVisualizer ist kostenfrei, es wird bei dauerhafter Nutzung allerdings ein kleines Trinkgeld erwartet. \r\n\r\nSie helfen uns damit, die Software weiter zu entwickeln und erhalten zudem als kleines Dankeschön \"FolderVisualizer Plus\" - eine Version ohne diesen Dialog und mit der Möglichkeit, Verzeichnisse im Explorer mittels Rechtsklick zu visualisieren.")]
        public string Buy_InfoText { get; set; }
        
        [DefaultValue("If you donate just a little money, we can continue working on the software and you'll get the FolderVisualizer-Pro-Version as a small thankyou!"), German("Wenn Sie nur ein bisschen Geld spenden, können wir die Entwicklung von FolderVisualizer weiterführen und Sie bekommen die Pro-Version als kleines Dankeschön.")]
        public string Buy_InfoText2 { get; set; }

        [DefaultValue("Yes!"), German("Ja!")]
        public string Buy_YesTitle { get; set; }

        [DefaultValue("Donate now!"), German("Ich unterstütze die Weiterentwicklung.\n\rZur Plus-Version für 10,- €")]
        public string Buy_YesText { get; set; }

        [DefaultValue("No"), German("Nein")]
        public string Buy_NoTitle { get; set; }

        /// <summary>
        /// The English default is empty. In WriteLanguageFiles, an empty loaded value is therefore
        /// "replaced" with an empty string, and the English file receives an empty entry.
        /// </summary>
        [DefaultValue(""), German("Ich möchte die Weiterentwicklung jetzt nicht unterstützen \n\rund gebe kein Trinkgeld.")]
        public string Buy_NoText { get; set; }

        [DefaultValue("Empty"), German("Leer")]
        public string Empty { get; set; }

        [DefaultValue("Error"), German("Fehler")]
        public string Error { get; set; }

        [DefaultValue("An unforeseen error occurred"), German("Ein Fehler ist aufgetreten")]
        public string ErrorHappened { get; set; }
        
        [DefaultValue("Update available. Close program and install now?"), German("Update verfügbar. Programm schließen und installieren?")]
        public string UpdateNowMessage { get; set; }

        [DefaultValue("Beispiel"), German("Beispiel")]
        public string Beispiel { get; set; }

        [DefaultValue("Update URL {0} is not reachable at the moment"),German("Die Update URL {0} ist momentan nicht erreichbar.")]
        public string UpdateUrlNotReachable { get; set; }

        [DefaultValue("No update was found."), German("Es wurde kein Update gefunden.")]
        public string NoUpdateFound { get; set; }

        #endregion

        #region LANGUAGE - LINKS

        /// <summary>
        /// Builds the property name from the language code, for example "BuyLink_de" for German,
        /// and reads it from C.S by reflection. When no property of that name exists, GetProperty
        /// returns null and GetValue throws. The catch then returns an empty string, as it does for
        /// any other failure.
        /// </summary>
        public string GetBuyLink()
        {
            try { return (string)typeof(Settings).GetProperty("BuyLink_" + GetLanguageShortLettersLowercase()).GetValue(C.S, null); }
            catch (Exception) { return string.Empty; }
        }

        /// <summary>
        /// Uses the same lookup scheme with the "WebsiteLink_" prefix. An unmatched or missing
        /// language code yields an empty string.
        /// </summary>
        public string GetProgramWebsiteLink()
        {
            try { return (string)typeof(Settings).GetProperty("WebsiteLink_" + GetLanguageShortLettersLowercase()).GetValue(C.S, null); }
            catch (Exception) { return string.Empty; }
        }

        /// <summary>
        /// Uses the "WebSiteCompany_" prefix, with the same empty-string fallback when the lookup
        /// fails.
        /// </summary>
        public string GetCompanyWebsiteLink()
        {
            try { return (string)typeof(Settings).GetProperty("WebSiteCompany_" + GetLanguageShortLettersLowercase()).GetValue(C.S, null); }
            catch (Exception) { return string.Empty; }
        }
        #endregion

        #region Manual

        /// <summary>
        /// Reads "ManualName_" plus the language code from C.S. For example, "en" reads
        /// ManualName_en, and a null code reads "ManualName_". Any reflection failure returns an
        /// empty string.
        /// </summary>
        public string GetManualName()
        {
            try
            {
                string ManualNameStr = "ManualName_" + GetLanguageShortLettersLowercase();
                string ManualName = (string)typeof(Settings).GetProperty(ManualNameStr).GetValue(C.S, null);
                return ManualName;
            }
            catch (Exception) { return string.Empty; }
        }

        /// <summary>
        /// Evaluated on every read, so it follows the current language without caching. It is true
        /// only when the reflected manual name is non-empty.
        /// </summary>
        public bool HasManual
        {
            get { return !string.IsNullOrEmpty(GetManualName()); }
        }

        #endregion
    }
}
