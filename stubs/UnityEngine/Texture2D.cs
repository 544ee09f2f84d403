// Stand-in for UnityEngine.Texture2D: a 2D image held as RGBA pixels in memory (no screen exists to read, so it stays blank).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>
    /// A 2D image. Pixels are RGBA bytes, all zero when created.
    /// </summary>
    public class Texture2D : Texture
    {
        private readonly byte[] _pixels;
        private readonly bool _alpha;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
            : this(width, height, format != TextureFormat.RGB24)
        {
        }

        /// <summary>
        /// A blank 1x1 texture.
        /// </summary>
        internal Texture2D()
            : this(1, 1, true)
        {
        }

        private Texture2D(int width, int height, bool alpha)
        {
            this.width = width;
            this.height = height;
            _alpha = alpha;
            _pixels = new byte[width * height * 4];
        }

        /// <summary>
        /// Copies a screen area into the texture at (destX, destY). Nothing is rendered here, so the copied
        /// pixels are opaque black.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                {
                    int px = destX + x;
                    int py = destY + y;
                    if (px < 0 || py < 0 || px >= width || py >= height) { continue; }
                    int i = (py * width + px) * 4;
                    _pixels[i] = 0;
                    _pixels[i + 1] = 0;
                    _pixels[i + 2] = 0;
                    _pixels[i + 3] = 255;
                }
            }
        }

        /// <summary>
        /// Uploads pixel changes to the GPU; there is none here.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>
        /// The texture as a PNG file (RGB for RGB24 textures, else RGBA; rows bottom-up as in the engine).
        /// </summary>
        public byte[] EncodeToPNG()
        {
            int channels = _alpha ? 4 : 3;
            MemoryStream raw = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * channels];
                for (int y = height - 1; y >= 0; y--)
                {
                    for (int x = 0; x < width; x++)
                    {
                        Buffer.BlockCopy(_pixels, (y * width + x) * 4, row, 1 + x * channels, channels);
                    }
                    zlib.Write(row, 0, row.Length);
                }
            }

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            PutInt(header, 0, width);
            PutInt(header, 4, height);
            header[8] = 8;
            header[9] = (byte)(_alpha ? 6 : 2);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] head = new byte[8];
            PutInt(head, 0, data.Length);
            for (int i = 0; i < 4; i++) { head[4 + i] = (byte)type[i]; }
            stream.Write(head, 0, 8);
            stream.Write(data, 0, data.Length);

            uint crc = 0xFFFFFFFF;
            crc = Crc(crc, head, 4, 4);
            crc = Crc(crc, data, 0, data.Length);
            byte[] tail = new byte[4];
            PutInt(tail, 0, (int)~crc);
            stream.Write(tail, 0, 4);
        }

        private static uint Crc(uint crc, byte[] data, int offset, int count)
        {
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= data[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            return crc;
        }

        private static void PutInt(byte[] buffer, int at, int value)
        {
            buffer[at] = (byte)(value >> 24);
            buffer[at + 1] = (byte)(value >> 16);
            buffer[at + 2] = (byte)(value >> 8);
            buffer[at + 3] = (byte)value;
        }
    }
}
