// Stand-in for the maker's library AbSettings: the program-wide settings, language and log (G),
// the view model base and the shared settings object.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using AbCommons.Enums;
using AbFlexTrans;
using AbSettingsKeeper;
using AbSettingsKeeper.Managers;

namespace AbSettings
{
	public static class G
	{
		private static readonly object LogLock = new object();
		private static SettingsKeeper _sk;
		private static LanguageInfo _language;

		public static event EventHandler CurrentLanguageChanged = delegate { };

		public static Properties.Settings S => Properties.Settings.Default;

		/// <summary>
		/// Created on first use, once the app has copied its name onto S.
		/// </summary>
		public static SettingsKeeper Sk => _sk ?? (_sk = new SettingsKeeper(ManagerType.INI, S.AppName, true));

		public static Dictionary<string, string> S_OtherSettings { get; } = new Dictionary<string, string>();

		public static LicenseTypeEnum LicenseType { get; set; }

		public static string Affiliate { get; set; }

		/// <summary>
		/// Kept in Sk, so the choice holds at the next start; English while nothing is stored.
		/// </summary>
		public static LanguageInfo Language
		{
			get { return _language ?? (_language = new LanguageInfo(Sk.GetValue("Defaults.Language", "en"))); }
			set
			{
				_language = value;
				Sk.SetEntry("Defaults.Language", value?.LanguageCultureName);
				CurrentLanguageChanged(null, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Appends a dated line to log.txt beside the settings in the user's data folder.
		/// </summary>
		public static void log(string message)
		{
			var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), S.AppName ?? "AbGui");
			lock (LogLock)
			{
				Directory.CreateDirectory(folder);
				File.AppendAllText(Path.Combine(folder, "log.txt"), DateTime.Now.ToString("s") + " " + message + Environment.NewLine);
			}
		}

		public static void log(Exception exception)
		{
			log(exception.ToString());
		}
	}

	public class ViewModelBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void InvokePropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}

namespace AbSettings.Properties
{
	/// <summary>
	/// The app copies its own string settings of the same names onto these at start.
	/// </summary>
	public class Settings
	{
		public static Settings Default { get; } = new Settings();

		public string AppName { get; set; }
		public string AppVersion { get; set; }
		public string ApplicationTitle { get; set; }
		public string UpdateAppName { get; set; }
		public string BuyLink_de { get; set; }
	}
}
