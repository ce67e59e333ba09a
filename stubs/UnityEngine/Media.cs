// Stand-in for the Unity engine's textures, screenshots and web requests (WWW, through HttpClient).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum TextureFormat
    {
        ARGB4444
    }

    // Keeps the PNG bytes it is given; a texture given none encodes as a blank PNG of its size.
    public class Texture2D : Object
    {
        byte[] png;
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
        {
        }

        /// <summary>
        /// Only PNG data is taken, so JPG bytes, which Unity decodes, give false here. The size is
        /// read straight from the IHDR header rather than by decoding pixels.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
            {
                return false;
            }
            png = data;
            width = ReadInt(data, 16);
            height = ReadInt(data, 20);
            return true;
        }

        /// <summary>
        /// Unity encodes the texture's pixels, but this hands back the loaded bytes unchanged, or
        /// rows of all-zero RGBA when none were loaded.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            return png ?? Blank(width, height);
        }

        static int ReadInt(byte[] data, int at)
        {
            return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
        }

        static byte[] Blank(int width, int height)
        {
            MemoryStream _raw = new MemoryStream();
            using (ZLibStream _z = new ZLibStream(_raw, CompressionLevel.Fastest, true))
            {
                byte[] _row = new byte[1 + width * 4];
                for (int i = 0; i < height; i++)
                {
                    _z.Write(_row, 0, _row.Length);
                }
            }
            MemoryStream _png = new MemoryStream();
            _png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] _header = new byte[13];
            WriteInt(_header, 0, width);
            WriteInt(_header, 4, height);
            _header[8] = 8;
            _header[9] = 6;
            Chunk(_png, "IHDR", _header);
            Chunk(_png, "IDAT", _raw.ToArray());
            Chunk(_png, "IEND", new byte[0]);
            return _png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] _block = new byte[data.Length + 12];
            WriteInt(_block, 0, data.Length);
            for (int i = 0; i < 4; i++)
            {
                _block[4 + i] = (byte)type[i];
            }
            data.CopyTo(_block, 8);
            uint _crc = 0xFFFFFFFF;
            for (int i = 4; i < data.Length + 8; i++)
            {
                _crc ^= _block[i];
                for (int k = 0; k < 8; k++)
                {
                    _crc = (_crc & 1) != 0 ? 0xEDB88320 ^ (_crc >> 1) : _crc >> 1;
                }
            }
            WriteInt(_block, data.Length + 8, (int)~_crc);
            s.Write(_block, 0, _block.Length);
        }

        static void WriteInt(byte[] data, int at, int value)
        {
            data[at] = (byte)(value >> 24);
            data[at + 1] = (byte)(value >> 16);
            data[at + 2] = (byte)(value >> 8);
            data[at + 3] = (byte)value;
        }
    }

    public static class ScreenCapture
    {
        // No renderer here: the shot is a blank PNG of the screen's size.
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }

    // A GET, or a POST of the form, sent at once; a coroutine that yields it waits until it is done.
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task request;
        byte[] data;
        string failure;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            request = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage _answer = form == null
                        ? await client.GetAsync(url)
                        : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    data = await _answer.Content.ReadAsByteArrayAsync();
                    if (!_answer.IsSuccessStatusCode)
                    {
                        failure = (int)_answer.StatusCode + " " + _answer.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    failure = e.Message;
                }
            });
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        public string error
        {
            get
            {
                request.Wait();
                return failure;
            }
        }

        public byte[] bytes
        {
            get
            {
                request.Wait();
                return data ?? new byte[0];
            }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }

        /// <summary>
        /// Unity's EscapeURL writes a space as '+', while EscapeDataString writes '%20'.
        /// </summary>
        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s);
        }

        /// <summary>
        /// Empty body: in Unity, Dispose aborts the transfer, but here the request runs on to its
        /// end.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
