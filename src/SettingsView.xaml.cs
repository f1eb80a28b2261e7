using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using AbFlexTrans;
using AbSettings;
using AbSettingsKeeper.Managers;

namespace FolderVisualizer
{
    /// <summary>
    /// Language choice and the manual update check.
    /// </summary>
    public partial class SettingsView : Window
    {
        public SettingsView()
        {
            InitializeComponent();
            // The manager is initialized before its Instance is used below.
            LanguageManager.InitializeLanguageManager(G.Sk);
            foreach (var language in LanguageManager.Instance.GetSupportedLanguages())
            {
                // Each language by its own name, e.g. "Deutsch".
                var item = new ComboBoxItem { Content = CultureInfo.GetCultureInfo(language.LanguageCultureName).NativeName, Tag = language };
                LanguageComboBox.Items.Add(item);
                // Selecting the current language here raises SelectionChanged during construction.
                // The handler then returns early, so opening the window changes nothing. If no
                // language matches, nothing is selected.
                if (language.LanguageCultureName == G.Language.LanguageCultureName)
                    LanguageComboBox.SelectedItem = item;
            }
        }

        /// <summary>
        /// Setting G.Language makes every text follow through G.CurrentLanguageChanged.
        /// </summary>
        private void LanguageComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This is null when nothing is selected or an item has no LanguageInfo tag.
            var language = (LanguageComboBox.SelectedItem as ComboBoxItem)?.Tag as LanguageInfo;
            if (language == null || language.LanguageCultureName == G.Language.LanguageCultureName)
                return;
            G.Language = language;
        }

        private void CheckForUpdates_OnClick(object sender, RoutedEventArgs e)
        {
            App.CheckForUpdatesRemovingIgnoreEntries();
        }

        private void Ok_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
