// Stand-in for the Unity engine (UnityEngine): rendering, audio and effect types as plain holders (nothing is drawn).
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Material : Object { }
    public class Mesh : Object { }
    public class AudioClip : Object { }

    /// <summary>There is no frame to read: the pixels stay black.</summary>
    public class Texture2D : Object
    {
        public int width, height;
        public TextureFormat format;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
        }

        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            int channels = format == TextureFormat.RGB24 ? 3 : 4;
            var pixels = new MemoryStream();
            using (var zlib = new ZLibStream(pixels, CompressionLevel.Fastest, true))
                zlib.Write(new byte[(width * channels + 1) * height]);
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = (byte)(channels == 3 ? 2 : 6);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            var number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number);
            png.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (var b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            png.Write(number);
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main =>
            Host.Objects.Where(go => go.activeInHierarchy && go.CompareTag("MainCamera"))
                .SelectMany(go => go.GetComponents<Camera>()).FirstOrDefault(camera => camera.enabled);
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public int sortingOrder;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;

        public void PlayOneShot(AudioClip clip) { }
    }

    /// <summary>Plays from the start, as Unity's play-on-awake default.</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;

        public void Play(bool withChildren = true) => Set(true, withChildren);

        public void Stop(bool withChildren = true) => Set(false, withChildren);

        void Set(bool playing, bool withChildren)
        {
            foreach (var system in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }) system.isPlaying = playing;
        }
    }
}
