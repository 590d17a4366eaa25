// Stand-in for Unity's internal UnityString (UnityEngine): ToString formatting as on the engine's Mono, invariant
// culture and no sign on a number that prints as zero ("0.0", never "-0.0").
using System;
using System.Globalization;

namespace UnityEngine {
	internal static class UnityString {
		sealed class Formatter : IFormatProvider, ICustomFormatter {
			public object GetFormat(Type formatType) { return formatType == typeof(ICustomFormatter) ? this : null; }

			public string Format(string format, object arg, IFormatProvider provider) {
				IFormattable f = arg as IFormattable;
				string s = f != null ? f.ToString(format, CultureInfo.InvariantCulture) : arg?.ToString() ?? "";
				if (arg is float && s.StartsWith("-") && s.TrimStart('-').Trim('0', '.').Length == 0)
					s = s.Substring(1);
				return s;
			}
		}

		static readonly Formatter s_Formatter = new Formatter();

		public static string Format(string fmt, params object[] args) {
			return string.Format(s_Formatter, fmt, args);
		}
	}
}
