using System.Configuration;

namespace FolderVisualizer.Properties
{
    /// <summary>
    /// The program's own settings. At start App copies each string onto the AbSettings setting of
    /// the same name.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting, DefaultSettingValue("FolderVisualizer")]
        public string AppName => (string)this["AppName"];

        [ApplicationScopedSetting, DefaultSettingValue("1.0.0.0")]
        public string AppVersion => (string)this["AppVersion"];

        [ApplicationScopedSetting, DefaultSettingValue("https://example.com/")]
        public string BuyLink_de => (string)this["BuyLink_de"];
    }
}
