// A plain stand-in for the Unity engine: the screen, camera and what is drawn, with no renderer behind them.
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 600 here; Unity reports the real window size.
        /// </summary>
        public static int width
        {
            get { return 800; }
        }

        public static int height
        {
            get { return 600; }
        }
    }

    public class Camera : Component
    {
        public bool orthographic;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return FrameLoop.Active<Camera>().FirstOrDefault(); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3((position.x * 2f - 1f) * orthographicSize * Screen.width / Screen.height, (position.y * 2f - 1f) * orthographicSize, position.z);
        }
    }

    public class GUIText : Component
    {
        public string text = string.Empty;
    }

    public class SpriteRenderer : Component
    {
        public Color color;
    }

    public class LineRenderer : Component
    {
        public void SetWidth(float start, float end)
        {
        }

        public void SetColors(Color start, Color end)
        {
        }

        public void SetPosition(int index, Vector3 position)
        {
        }
    }

    public class Texture2D : Object
    {
        readonly int width;
        readonly int height;
        readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        /// <summary>
        /// Copies nothing, so pixels keep their initial zero bytes; Unity reads them from the
        /// screen.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            using (var stream = new MemoryStream())
            {
                new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, stream);
                return stream.ToArray();
            }
        }
    }
}
