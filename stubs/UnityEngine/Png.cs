// Part of the Unity engine stand-in: writes the blank PNG that stands for a screenshot (nothing is rendered here).
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine {
	static class Png {
		internal static void WriteBlank(string path, int width, int height) {
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true)) {
				var row = new byte[1 + width * 3];
				// Each row is a zero filter byte and zero RGB bytes, so the image is all black,
				// where Unity captures the rendered screen.
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			using var f = File.Create(path);
			f.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var ihdr = new MemoryStream();
			WriteInt(ihdr, width); WriteInt(ihdr, height);
			ihdr.Write(new byte[] { 8, 2, 0, 0, 0 });
			Chunk(f, "IHDR", ihdr.ToArray());
			Chunk(f, "IDAT", raw.ToArray());
			Chunk(f, "IEND", new byte[0]);
		}
		static void Chunk(Stream s, string type, byte[] data) {
			WriteInt(s, data.Length);
			byte[] t = Encoding.ASCII.GetBytes(type);
			s.Write(t); s.Write(data);
			uint crc = 0xffffffff;
			foreach (byte[] part in new[] { t, data })
				foreach (byte b in part) {
					crc ^= b;
					for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
				}
			WriteInt(s, (int)~crc);
		}
		static void WriteInt(Stream s, int v) { s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }); }
	}
}
