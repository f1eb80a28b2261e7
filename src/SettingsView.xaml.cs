using System.Linq;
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
            LanguageManager.InitializeLanguageManager(G.Sk);
            var languages = LanguageManager.Instance.GetSupportedLanguages();
            LanguageComboBox.ItemsSource = languages;
            LanguageComboBox.SelectedItem = languages.FirstOrDefault(l => l.LanguageCultureName == G.Language.LanguageCultureName);
        }

        /// <summary>
        /// Setting G.Language makes every text follow through G.CurrentLanguageChanged.
        /// </summary>
        private void LanguageComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var language = LanguageComboBox.SelectedItem as LanguageInfo;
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
