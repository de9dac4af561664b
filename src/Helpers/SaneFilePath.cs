using System;
using System.Text;
using System.Text.RegularExpressions;

namespace BB2StatsLib.Helpers {
  /// <summary>
  /// Turns arbitrary names into strings usable as file names.
  /// </summary>
  public class SaneFilePath
  {
    private static String charlist = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

    /// <summary>
    /// Removes every non-word character; with the default replacement, "a b.c" becomes "abc".
    /// </summary>
    public static String CreateSanePath(string path, string replaceString = "")
    {
      return Regex.Replace(path, @"\W", replaceString, RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// Base32 encoding of the UTF-8 bytes with the 32-letter alphabet and no padding, so distinct
    /// names stay distinct and the output is file-safe.
    /// </summary>
    public static String CreateSafePath(string filename) {
      // get byte array of filename
      byte[] inputb = Encoding.UTF8.GetBytes(filename);

      // create StringBuilder with large enough capacity
      StringBuilder sb = new StringBuilder(Math.Max((int)Math.Ceiling(inputb.Length * 8 / 5.0), 1));

      // temporary buffers for bitwise conversion
      byte[] buffer = new byte[8];
      // Holds up to five input bytes big-endian, reversed so BitConverter reads them as one
      // number.
      byte[] revbuffer = new byte[8];

      // convert string in chunks of 5 bytes
      for (int i = 0; i < inputb.Length; i += 5) {
        // The last chunk may hold fewer than five bytes; for example 2 bytes give 4 characters.
        int remaining = Math.Min(inputb.Length - i, 5);

        // rearrange byte array, because BitConverter reads Little-Endian
        Array.Copy(buffer, revbuffer, buffer.Length);
        // Bytes go just below the top byte, leaving the low bytes zero for the shifts below.
        Array.Copy(inputb, i, revbuffer, revbuffer.Length - (remaining + 1), remaining);
        Array.Reverse(revbuffer);

        // convert ulong to b32encode
        ulong val = BitConverter.ToUInt64(revbuffer, 0);
        // Emits ceil(remaining*8/5) five-bit groups from high to low; 5 bytes give r = 43 down to
        // 8, that is 8 characters.
        for (int r = (remaining + 1) * 8 - 5; r > 3; r -= 5)
          sb.Append(charlist[(int)((val >> r) & 31)]);
      }

      // return string
      return sb.ToString();
    }
  }
}
