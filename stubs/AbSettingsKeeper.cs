// Stand-in for the maker's library AbSettingsKeeper: settings kept as a key=value file per app in
// the user's data folder, and the list of the program's languages.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using AbFlexTrans;

namespace AbSettingsKeeper
{
	public class SettingsKeeper
	{
		private readonly string _path;
		private readonly Dictionary<string, string> _entries;

		/// <summary>
		/// perUser keeps the file in the user's application data, otherwise in the machine's.
		/// </summary>
		public SettingsKeeper(Managers.ManagerType managerType, string appName, bool perUser)
		{
			var folder = Environment.GetFolderPath(perUser ? Environment.SpecialFolder.ApplicationData : Environment.SpecialFolder.CommonApplicationData);
			_path = Path.Combine(folder, appName ?? "AbGui", "settings.ini");
			_entries = KeyValueFile.Read(_path);
		}

		/// <summary>
		/// A missing entry, or one that does not convert to T, gives defaultValue.
		/// </summary>
		public T GetValue<T>(string key, T defaultValue)
		{
			string text;
			lock (_entries)
				if (!_entries.TryGetValue(key, out text)) return defaultValue;
			try
			{
				return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
			}
			catch (FormatException)
			{
				return defaultValue;
			}
		}

		public void SetEntry(string key, object value)
		{
			lock (_entries)
			{
				_entries[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
				KeyValueFile.Write(_path, _entries);
			}
		}

		public List<string> GetEntriesThatStartWith(string prefix)
		{
			lock (_entries)
				return _entries.Keys.Where(k => k.StartsWith(prefix, StringComparison.Ordinal)).ToList();
		}

		public void RemoveEntry(string key)
		{
			lock (_entries)
			{
				if (_entries.Remove(key)) KeyValueFile.Write(_path, _entries);
			}
		}
	}
}

namespace AbSettingsKeeper.Managers
{
	public enum ManagerType
	{
		INI
	}

	public class LanguageManager
	{
		public static LanguageManager Instance { get; private set; }

		/// <summary>
		/// The stand-in keeps nothing of the keeper: its languages are fixed.
		/// </summary>
		public static void InitializeLanguageManager(SettingsKeeper settingsKeeper)
		{
			Instance = new LanguageManager();
		}

		public List<LanguageInfo> GetSupportedLanguages()
		{
			return new List<LanguageInfo> { new LanguageInfo("en"), new LanguageInfo("de") };
		}
	}
}
