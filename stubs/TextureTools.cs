/*
 * Replacement for the maker's texture helpers (PelsaDex.Extensions.TextureTools), written for
 * this project from its caller: both work on the pixels and return a new texture.
 */
using UnityEngine;

namespace PelsaDex.Extensions
{
    public static class TextureTools
    {
        public enum RotationDirection { CW, CCW }

        /// <summary>Scales the texture to cover width × height, then crops at the centre.</summary>
        public static Texture2D ResampleAndCrop(this Texture2D source, int width, int height)
        {
            float scale = System.Math.Max((float)width / source.width, (float)height / source.height);
            float offsetX = (source.width * scale - width) / 2f;
            float offsetY = (source.height * scale - height) / 2f;
            var result = new Texture2D(width, height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    result.SetPixel(x, y, source.GetPixel(
                        System.Math.Min(source.width - 1, (int)((x + offsetX) / scale)),
                        System.Math.Min(source.height - 1, (int)((y + offsetY) / scale))));
            result.Apply();
            return result;
        }

        public static Texture2D RotateTexture(this Texture2D source, RotationDirection direction)
        {
            var result = new Texture2D(source.height, source.width);
            for (int y = 0; y < source.height; y++)
                for (int x = 0; x < source.width; x++)
                    if (direction == RotationDirection.CW)
                        result.SetPixel(y, source.width - 1 - x, source.GetPixel(x, y));
                    else
                        result.SetPixel(source.height - 1 - y, x, source.GetPixel(x, y));
            result.Apply();
            return result;
        }
    }
}
