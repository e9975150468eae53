using System.IO;
using System.Text;

namespace GsNetTools
{
	// Finds the text encoding of a file: its byte order mark, else UTF-8 when the bytes are
	// valid UTF-8 with some non-ASCII text, else GBK (code page 936), the code page of the
	// Chinese data files.
	public static class EncodingType
	{
		public static Encoding GetType(string sFilePath)
		{
			byte[] pBytes = File.ReadAllBytes(sFilePath);
			if (pBytes.Length >= 3 && pBytes[0] == 0xEF && pBytes[1] == 0xBB && pBytes[2] == 0xBF)
				return Encoding.UTF8;
			if (pBytes.Length >= 2 && pBytes[0] == 0xFF && pBytes[1] == 0xFE)
				return Encoding.Unicode;
			if (pBytes.Length >= 2 && pBytes[0] == 0xFE && pBytes[1] == 0xFF)
				return Encoding.BigEndianUnicode;
			return IsUtf8(pBytes) ? Encoding.UTF8 : GetGbk();
		}

		private static Encoding GetGbk()
		{
			try
			{
				return Encoding.GetEncoding(936);
			}
			catch (System.Exception)
			{
				return Encoding.Default;
			}
		}

		private static bool IsUtf8(byte[] pBytes)
		{
			bool bNonAscii = false;
			int i = 0;
			while (i < pBytes.Length)
			{
				byte b = pBytes[i];
				int nFollow = b < 0x80 ? 0 : (b & 0xE0) == 0xC0 ? 1 : (b & 0xF0) == 0xE0 ? 2 : (b & 0xF8) == 0xF0 ? 3 : -1;
				if (nFollow < 0 || i + nFollow >= pBytes.Length && nFollow > 0)
					return false;
				for (int j = 1; j <= nFollow; j++)
				{
					if ((pBytes[i + j] & 0xC0) != 0x80)
						return false;
				}
				if (nFollow > 0)
					bNonAscii = true;
				i += nFollow + 1;
			}
			return bNonAscii;
		}
	}
}
