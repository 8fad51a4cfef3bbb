/*
 * Turns text into GZip-compressed UTF-8 bytes and back, working entirely in memory streams.
 */
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Utils
{
	/// <summary>
	/// GZip over UTF-8 text; DecompressString undoes CompressString.
	/// </summary>
	public static class StringCompressor
	{
		public static byte[] CompressString(string text)
		{
			byte[] raw = Encoding.UTF8.GetBytes(text);
			using (MemoryStream ms = new MemoryStream())
			{
				using (GZipStream gz = new GZipStream(ms, CompressionMode.Compress))
				{
					gz.Write(raw, 0, raw.Length);
				}
				// ToArray is read only after the inner using has closed the GZipStream. Closing it
				// flushes the last compressed block and the GZip footer, so reading earlier would
				// give truncated data.
				return ms.ToArray();
			}
		}

		public static string DecompressString(byte[] data)
		{
			using (MemoryStream input = new MemoryStream(data))
			using (GZipStream gz = new GZipStream(input, CompressionMode.Decompress))
			using (MemoryStream output = new MemoryStream())
			{
				gz.CopyTo(output);
				return Encoding.UTF8.GetString(output.ToArray());
			}
		}
	}
}
