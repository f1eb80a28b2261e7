// Stand-in for the maker's library AbCommons: command-line parsing and the licence type.
using System;
using System.Collections.Generic;

namespace AbCommons.Collections
{
	public static class DictionaryHelper
	{
		/// <summary>
		/// Takes each argument of the form key=value whose key (in any case) is one of keys,
		/// e.g. pathtoscan=D:\Photos. Other arguments are left out; a later key wins.
		/// </summary>
		public static Dictionary<string, string> CommandLineArgsToDictionary(string[] args, List<string> keys)
		{
			var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (var arg in args)
			{
				var separator = arg.IndexOf('=');
				if (separator <= 0) continue;
				var key = arg.Substring(0, separator);
				if (keys.Exists(k => k.Equals(key, StringComparison.OrdinalIgnoreCase)))
					result[key] = arg.Substring(separator + 1);
			}
			return result;
		}
	}
}

namespace AbCommons.Enums
{
	public enum LicenseTypeEnum
	{
		PowerUser
	}
}
