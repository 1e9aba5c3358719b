// Stand-in for the Unity engine (not available here): a picture's pixels, decoded and encoded
// through StbImageSharp and StbImageWriteSharp.
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width;
        public int height;
        byte[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        internal void LoadImage(byte[] data)
        {
            // Undecodable data leaves the texture unchanged without notice; Unity's LoadImage
            // returns false for it.
            try
            {
                ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                width = image.Width;
                height = image.Height;
                pixels = image.Data;
            }
            catch (System.Exception)
            {
            }
        }

        public byte[] EncodeToPNG()
        {
            using MemoryStream stream = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // Rect and pivot are ignored here.
            return new Sprite { texture = texture };
        }
    }
}
