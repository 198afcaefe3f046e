using System.Drawing;

namespace Bunifu.UI.WinForms
{
    internal static class ImageHelper
    {
        /// <summary>
        /// Returns a new image of the same size in which every pixel takes the given colour and keeps
        /// its own alpha. The source image is left as it was.
        /// </summary>
        public static Image ChangeColor(Image image, Color color)
        {
            using (Bitmap source = new Bitmap(image))
            {
                Bitmap result = new Bitmap(source.Width, source.Height);
                for (int x = 0; x < source.Width; x++)
                {
                    for (int y = 0; y < source.Height; y++)
                    {
                        result.SetPixel(x, y, Color.FromArgb(source.GetPixel(x, y).A, color));
                    }
                }
                return result;
            }
        }
    }
}
