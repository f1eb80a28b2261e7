// Part of the stand-ins for the maker's libraries AbSettingsKeeper and AbFlexTrans: the plain
// key=value text file both keep their entries in, one entry a line.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace AbSettingsKeeper
{
	internal static class KeyValueFile
	{
		/// <summary>
		/// A missing file reads as no entries. Line breaks and backslashes in values are escaped, so
		/// each entry stays on its line.
		/// </summary>
		public static Dictionary<string, string> Read(string path)
		{
			var entries = new Dictionary<string, string>();
			if (!File.Exists(path)) return entries;
			foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
			{
				var separator = line.IndexOf('=');
				if (separator <= 0) continue;
				entries[line.Substring(0, separator)] = Unescape(line.Substring(separator + 1));
			}
			return entries;
		}

		public static void Write(string path, IDictionary<string, string> entries)
		{
			var folder = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(folder);
			File.WriteAllLines(path, entries.Select(e => e.Key + "=" + Escape(e.Value)), Encoding.UTF8);
		}

		private static string Escape(string value)
		{
			return (value ?? "").Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		private static string Unescape(string value)
		{
			var text = new StringBuilder();
			for (var i = 0; i < value.Length; i++)
			{
				if (value[i] != '\\' || i + 1 == value.Length)
				{
					text.Append(value[i]);
					continue;
				}
				var next = value[++i];
				text.Append(next == 'n' ? '\n' : next == 'r' ? '\r' : next);
			}
			return text.ToString();
		}
	}
}
