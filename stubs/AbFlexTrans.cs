// Stand-in for the maker's library AbFlexTrans: languages, their texts and the .lang files.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using AbSettings;
using AbSettingsKeeper;

namespace AbFlexTrans
{
	public class LanguageInfo
	{
		public LanguageInfo(string languageCultureName)
		{
			LanguageCultureName = languageCultureName;
			Entries = new Dictionary<string, string>();
		}

		public string LanguageCultureName { get; set; }

		public Dictionary<string, string> Entries { get; private set; }

		public string GetEntry(string key)
		{
			string value;
			return Entries.TryGetValue(key, out value) ? value : string.Empty;
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class GermanAttribute : Attribute
	{
		public GermanAttribute(string value)
		{
			Value = value;
		}

		public string Value { get; private set; }
	}

	public static class LanguageFactory
	{
		/// <summary>
		/// Sets each writable string property of instance to the current language's entry (keyed by
		/// prefix plus the property name), else to its German text when the language is German, else
		/// to its DefaultValue.
		/// </summary>
		public static void FillInstance(Type type, object instance, string prefix)
		{
			var language = G.Language;
			var isGerman = language != null && language.LanguageCultureName == "de";
			foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				if (property.PropertyType != typeof(string) || !property.CanWrite) continue;
				var text = language == null ? null : language.GetEntry(prefix + property.Name);
				var german = (GermanAttribute)Attribute.GetCustomAttribute(property, typeof(GermanAttribute));
				if (string.IsNullOrEmpty(text) && isGerman && german != null) text = german.Value;
				var defaultValue = (DefaultValueAttribute)Attribute.GetCustomAttribute(property, typeof(DefaultValueAttribute));
				if (string.IsNullOrEmpty(text) && defaultValue != null) text = defaultValue.Value as string;
				property.SetValue(instance, text, null);
			}
		}
	}

	public static class AbFlexTrans
	{
		public static LanguageInfo LoadFromFile(string path)
		{
			var language = new LanguageInfo(null);
			foreach (var entry in KeyValueFile.Read(path))
				language.Entries.Add(entry.Key, entry.Value);
			return language;
		}

		public static void WriteToFile(LanguageInfo language, string path)
		{
			KeyValueFile.Write(path, language.Entries);
		}
	}
}
