// Stand-in for the school's web API server: the photo store. Every student or staff member gets
// a small generated PNG whose colour depends on the id.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace EvveVik.SchoolApi
{
    public static class Placeholder
    {
        const int Size = 32;

        public static byte[] Png(int id, bool staff)
        {
            var hue = (uint)(id * 2654435761u);
            byte r = (byte)(80 + (hue >> 24) % 150), g = (byte)(80 + (hue >> 16) % 150), b = (byte)(staff ? 200 : 80 + (hue >> 8) % 150);
            var raw = new byte[Size * (1 + Size * 3)];
            for (var y = 0; y < Size; y++)
            {
                var row = y * (1 + Size * 3);
                for (var x = 0; x < Size; x++)
                {
                    // A lighter disc in the middle, like a head on a plain background.
                    var inside = (x - 16) * (x - 16) + (y - 13) * (y - 13) < 64 || ((x - 16) * (x - 16) + (y - 34) * (y - 34) < 200);
                    raw[row + 1 + x * 3] = inside ? (byte)(r / 2 + 120) : r;
                    raw[row + 2 + x * 3] = inside ? (byte)(g / 2 + 120) : g;
                    raw[row + 3 + x * 3] = inside ? (byte)(b / 2 + 120) : b;
                }
            }
            using (var png = new MemoryStream())
            {
                png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                var header = new byte[13];
                WriteInt(header, 0, Size);
                WriteInt(header, 4, Size);
                header[8] = 8; // bit depth
                header[9] = 2; // colour type RGB
                Chunk(png, "IHDR", header);
                using (var packed = new MemoryStream())
                {
                    using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true))
                    {
                        z.Write(raw, 0, raw.Length);
                    }
                    Chunk(png, "IDAT", packed.ToArray());
                }
                Chunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        static void Chunk(Stream s, string type, byte[] body)
        {
            var head = new byte[4];
            WriteInt(head, 0, body.Length);
            s.Write(head, 0, 4);
            var typed = new byte[4 + body.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(typed, 0);
            body.CopyTo(typed, 4);
            s.Write(typed, 0, typed.Length);
            WriteInt(head, 0, (int)Crc(typed));
            s.Write(head, 0, 4);
        }

        static void WriteInt(byte[] buffer, int at, int value)
        {
            buffer[at] = (byte)(value >> 24);
            buffer[at + 1] = (byte)(value >> 16);
            buffer[at + 2] = (byte)(value >> 8);
            buffer[at + 3] = (byte)value;
        }

        static uint Crc(byte[] bytes)
        {
            var crc = 0xFFFFFFFFu;
            foreach (var b in bytes)
            {
                crc ^= b;
                for (var k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
                }
            }
            return crc ^ 0xFFFFFFFFu;
        }
    }
}
