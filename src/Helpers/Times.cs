using System;
using System.Globalization;

namespace BB2StatsLib.Helpers {
  /// <summary>
  /// Reads the date and time strings that games store.
  /// </summary>
  public class Times
  {
    /// <summary>
    /// Takes a "yyyy-MM-dd" date or a "HH:mm:ss" time (on today's date); throws on any other text.
    /// </summary>
    public static DateTime Parse(string text)
    {
      return DateTime.ParseExact(text, new[] { "yyyy-MM-dd", "HH:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
    }
  }
}
