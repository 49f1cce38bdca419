/*
 * Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems, TMPro),
 * textures, the camera device and the renderer, written for this project. The widgets hold their
 * values only: setting a value raises no event, the host calls the handler as a scene's wiring
 * would. WebCamTexture stands for the device: it lists one front-facing camera and, once
 * playing, delivers a generated frame of the requested size.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageSharp;
using StbImageWriteSharp;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToList()) listener();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public int clickCount;
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Toggle : Component
    {
        public bool isOn;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = string.Empty;
    }

    public class TMP_InputField : UnityEngine.Component
    {
        public string text = string.Empty;
    }
}

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>Pixels are kept row by row from the bottom, as in Unity.</summary>
    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();

        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();

        public Color GetPixel(int x, int y) => pixels[y * width + x];

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        /// <summary>
        /// Empty in this stub; in Unity, Apply uploads the pixel changes to the GPU. Here the
        /// pixels are read straight from the array.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var data = new byte[width * height * 4];
            for (int i = 0; i < pixels.Length; i++)
            {
                Color c = pixels[(height - 1 - i / width) * width + i % width];
                float[] channels = { c.r, c.g, c.b, c.a };
                for (int k = 0; k < 4; k++) data[i * 4 + k] = (byte)System.Math.Round(System.Math.Clamp(channels[k], 0f, 1f) * 255);
            }
            var stream = new MemoryStream();
            new ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }

        public bool LoadImage(byte[] data)
        {
            ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            width = image.Width;
            height = image.Height;
            pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++)
            {
                byte[] d = image.Data;
                pixels[(height - 1 - i / width) * width + i % width] = new Color(d[i * 4] / 255f, d[i * 4 + 1] / 255f, d[i * 4 + 2] / 255f, d[i * 4 + 3] / 255f);
            }
            // Always returns true in this stub, whereas Unity's LoadImage returns false for data
            // it cannot decode.
            return true;
        }
    }

    public struct WebCamDevice
    {
        public string name;
        public bool isFrontFacing;
    }

    public class WebCamTexture : Texture
    {
        public static WebCamDevice[] devices => new[] { new WebCamDevice { name = "Front camera", isFrontFacing = true } };

        public bool isPlaying { get; private set; }

        /// <summary>
        /// The size equals the request at once here; in Unity, a camera texture reports a small
        /// placeholder size until the first frame arrives, and that size can differ from the
        /// request.
        /// </summary>
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight)
        {
            name = deviceName;
            width = requestedWidth;
            height = requestedHeight;
        }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        /// <summary>A colour gradient while playing, black before.</summary>
        public Color[] GetPixels()
        {
            var frame = new Color[width * height];
            for (int i = 0; isPlaying && i < frame.Length; i++)
                frame[i] = new Color((float)(i % width) / width, (float)(i / width) / height, 0.5f);
            return frame;
        }
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material { get; } = new Material();
    }
}
