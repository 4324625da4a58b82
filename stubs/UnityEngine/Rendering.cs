// Stand-in for the game engine's rendering types (UnityEngine): materials, textures, sprites, fonts and renderers as data, no drawing.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;

        public Material()
        {
        }

        public Material(string name)
        {
            this.name = name;
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }

        /// <summary>
        /// Blends only color; Unity's Material.Lerp also blends the float properties of the two
        /// materials.
        /// </summary>
        public void Lerp(Material start, Material end, float t)
        {
            color = Color.Lerp(start.color, end.color, t);
        }
    }

    public class Renderer : Component
    {
        Material m_SharedMaterial;

        // The copy that `material` made for this renderer; a clone makes its own again.
        [NonSerialized] Material m_OwnMaterial;

        public Material sharedMaterial
        {
            get { return m_SharedMaterial; }
            set { m_SharedMaterial = value; }
        }

        public Material material
        {
            get
            {
                if (m_OwnMaterial == null || !ReferenceEquals(m_OwnMaterial, m_SharedMaterial))
                {
                    m_OwnMaterial = m_SharedMaterial == null ? new Material("Default-Material") : new Material(m_SharedMaterial);
                    m_OwnMaterial.name += " (Instance)";
                    m_SharedMaterial = m_OwnMaterial;
                }
                return m_OwnMaterial;
            }
            set { m_SharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public static class RenderSettings
    {
        static RenderSettings()
        {
            Engine.Resetting += () => skybox = null;
        }

        public static Material skybox { get; set; }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
    }

    public class Texture2D : Object
    {
        readonly int m_Width;
        readonly int m_Height;
        readonly TextureFormat m_Format;
        Color32[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// mipChain is ignored here and no mip levels are made, whereas Unity builds a mip chain
        /// when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = width;
            m_Height = height;
            m_Format = textureFormat;
            pixels = new Color32[width * height];
        }

        public int width => m_Width;

        public int height => m_Height;

        // Copies a region of the screen into the texture; the screen here is blank (opaque black).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int w = (int)source.width;
            int h = (int)source.height;
            for (int y = Math.Max(0, destY); y < Math.Min(m_Height, destY + h); y++)
            {
                for (int x = Math.Max(0, destX); x < Math.Min(m_Width, destX + w); x++)
                {
                    pixels[y * m_Width + x] = new Color32(0, 0, 0, 255);
                }
            }
        }

        /// <summary>
        /// Empty here, while Unity uploads pixel changes to the GPU. This stub keeps pixels only in
        /// memory, so EncodeToPNG sees them without this call.
        /// </summary>
        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            bool alpha = m_Format != TextureFormat.RGB24;
            int channels = alpha ? 4 : 3;
            byte[] raw;
            using (var rows = new MemoryStream())
            {
                // PNG rows run top to bottom; texture row 0 is the bottom one.
                for (int y = m_Height - 1; y >= 0; y--)
                {
                    rows.WriteByte(0);
                    for (int x = 0; x < m_Width; x++)
                    {
                        Color32 p = pixels[y * m_Width + x];
                        rows.WriteByte(p.r);
                        rows.WriteByte(p.g);
                        rows.WriteByte(p.b);
                        if (channels == 4)
                        {
                            rows.WriteByte(p.a);
                        }
                    }
                }
                raw = rows.ToArray();
            }

            byte[] compressed;
            using (var zipped = new MemoryStream())
            {
                using (var z = new ZLibStream(zipped, CompressionLevel.Optimal, true))
                {
                    z.Write(raw, 0, raw.Length);
                }
                compressed = zipped.ToArray();
            }

            using (var png = new MemoryStream())
            {
                png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
                var header = new byte[13];
                WriteBigEndian(header, 0, (uint)m_Width);
                WriteBigEndian(header, 4, (uint)m_Height);
                header[8] = 8;
                header[9] = (byte)(alpha ? 6 : 2);
                WriteChunk(png, "IHDR", header);
                WriteChunk(png, "IDAT", compressed);
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            var buffer = new byte[4];
            WriteBigEndian(buffer, 0, (uint)data.Length);
            s.Write(buffer, 0, 4);
            var body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++)
            {
                body[i] = (byte)type[i];
            }
            Buffer.BlockCopy(data, 0, body, 4, data.Length);
            s.Write(body, 0, body.Length);
            WriteBigEndian(buffer, 0, Crc32(body));
            s.Write(buffer, 0, 4);
        }

        static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        static uint[] crcTable;

        static uint Crc32(byte[] data)
        {
            if (crcTable == null)
            {
                var table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    table[n] = c;
                }
                crcTable = table;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data)
            {
                crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFFu;
        }
    }

    public class Sprite : Object
    {
        Texture2D m_Texture;

        Sprite()
        {
        }

        public Texture2D texture => m_Texture;

        /// <summary>
        /// rect and pivot are ignored and the sprite holds nothing but the texture; Unity uses them
        /// to cut out the sprite's region and set its origin.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { m_Texture = texture, name = texture?.name };
        }
    }

    public class Font : Object
    {
        public Material material;

        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }
    }

    public enum TextAnchor
    {
        UpperLeft,
        MiddleCenter,
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text = "";
        public Font font;
        public TextAnchor anchor = TextAnchor.UpperLeft;
        public int fontSize;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }
}
