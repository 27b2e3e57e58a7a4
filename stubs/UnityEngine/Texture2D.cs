// Stand-in for the Unity engine's Texture and Texture2D: a size and RGB pixels; ReadPixels copies the blank screen (the main camera's background colour) and EncodeToPNG writes a real PNG.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3
    }

    public enum TextureWrapMode
    {
        Repeat
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        Color32[] Pixels => pixels ??= new Color32[width * height];

        /// <summary>Copies the screen rect to the texture at (destX, destY), rows from the bottom; the screen shows only the camera's clear colour.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            Camera cam = Camera.main;
            Color c = cam != null ? cam.backgroundColor : Color.black;
            var clear = new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b));
            for (int y = 0; y < (int)source.height && destY + y < height; y++)
            {
                for (int x = 0; x < (int)source.width && destX + x < width; x++) Pixels[(destY + y) * width + destX + x] = clear;
            }
        }

        static byte ToByte(float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255f);

        /// <summary>Uploads to the GPU in the engine; here there is nothing to upload.</summary>
        public void Apply() { }

        /// <summary>An 8-bit RGB PNG, top row first.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            var row = new byte[1 + 3 * width];
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                for (int y = height - 1; y >= 0; y--)
                {
                    for (int x = 0; x < width; x++)
                    {
                        Color32 p = Pixels[y * width + x];
                        row[1 + 3 * x] = p.r;
                        row[2 + 3 * x] = p.g;
                        row[3 + 3 * x] = p.b;
                    }
                    z.Write(row);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var buffer = new byte[data.Length + 12];
            BigEndian(buffer, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) buffer[4 + i] = (byte)type[i];
            data.CopyTo(buffer, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < buffer.Length - 4; i++)
            {
                crc ^= buffer[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(buffer, buffer.Length - 4, ~crc);
            png.Write(buffer);
        }

        static void BigEndian(byte[] buffer, int at, uint value)
        {
            for (int i = 0; i < 4; i++) buffer[at + i] = (byte)(value >> (24 - 8 * i));
        }
    }
}
