// Stand-in server: the images the client downloads: a tiny PNG made in code, its colour taken from the requested path.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Fenremex.Server {

	public static class Png {
		const int Size = 4;
		static uint[] crcTable;

		public static byte[] Make(string path) {
			int hash = 17;
			foreach (char c in path) hash = hash * 31 + c;
			byte r = (byte)(hash >> 16), g = (byte)(hash >> 8), b = (byte)hash;

			byte[] pixels = new byte[Size * (1 + Size * 4)];
			for (int y = 0; y < Size; y++) {
				int row = y * (1 + Size * 4);
				for (int x = 0; x < Size; x++) {
					int at = row + 1 + x * 4;
					pixels[at] = r;
					pixels[at + 1] = g;
					pixels[at + 2] = b;
					pixels[at + 3] = 255;
				}
			}

			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			WriteInt(header, 0, Size);
			WriteInt(header, 4, Size);
			header[8] = 8;
			header[9] = 6;
			Chunk(png, "IHDR", header);
			MemoryStream compressed = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true)) {
				zlib.Write(pixels);
			}
			Chunk(png, "IDAT", compressed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream stream, string type, byte[] data) {
			byte[] length = new byte[4];
			WriteInt(length, 0, data.Length);
			stream.Write(length);
			byte[] typeAndData = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type).CopyTo(typeAndData, 0);
			data.CopyTo(typeAndData, 4);
			stream.Write(typeAndData);
			byte[] crc = new byte[4];
			WriteInt(crc, 0, (int)Crc(typeAndData));
			stream.Write(crc);
		}

		static void WriteInt(byte[] buffer, int at, int value) {
			buffer[at] = (byte)(value >> 24);
			buffer[at + 1] = (byte)(value >> 16);
			buffer[at + 2] = (byte)(value >> 8);
			buffer[at + 3] = (byte)value;
		}

		static uint Crc(byte[] bytes) {
			if (crcTable == null) {
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n++) {
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					table[n] = c;
				}
				crcTable = table;
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in bytes) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFFu;
		}
	}
}
