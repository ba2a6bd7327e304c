/*
 * Converts images to and from byte arrays and produces resized, encoded copies of image files.
 * ResizeImage loads a file and picks the output format from its extension. It then either
 * re-encodes the image as is or draws it scaled into a new bitmap, and encodes the result through
 * Image2ByteArray. Images are never enlarged and always keep their aspect ratio.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Utilities.IO
{
    public class PictureManagement
    {
        public static bool SaveAvatar(string filePath)
        {
            bool result = true;

            return result;
        }
        internal static byte[] Image2ByteArray(System.Drawing.Image image, ImageFormat format)
        {
            byte[] result;
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, format);
                result = ms.ToArray();
            }
            return result;

        }
        internal static Image ByteArray2Image(byte[] byteArray)
        {
            Image result;
            // The stream is left open because GDI+ reads from it for the lifetime of the returned
            // image.
            MemoryStream ms = new MemoryStream(byteArray, 0, byteArray.Length);
            {
                ms.Write(byteArray, 0, byteArray.Length);
                ms.Position = 0;
                result = Image.FromStream(ms, true);
            }
            return result;

        }
        public static byte[] ResizeImage(string original, int Width, int Height)
        {
            System.Drawing.Image image = Image.FromFile(original);


            //Check to see if the image is on the size limit
            ImageFormat format = ImageFormat.Jpeg;
            FileInfo fi = new FileInfo(original);
            // Only .png, .gif, .ico and .bmp change the format; .jpg and any other extension
            // encode as JPEG.
            switch (fi.Extension.ToLower())
            {
                case ".png":
                    format = ImageFormat.Png;
                    break;
                case ".gif":
                    format = ImageFormat.Gif;
                    break;
                case ".ico":
                    format = ImageFormat.Icon;
                    break;
                case ".bmp":
                    format = ImageFormat.Bmp;
                    break;
                default:
                    break;

            }
            int bestWidth = image.Width;
            int bestHeight = image.Height;
            // Both sides must be strictly smaller to skip scaling; an image exactly Width wide
            // still goes through the redraw, at factor 1.
            if (bestWidth < Width && bestHeight < Height)
            {
                byte[] unscaled = Image2ByteArray(image, format);
                image.Dispose();
                return unscaled;
            }
            else
            {

                float maxSizePercent = 0f;
                float maxWidthPercent = 0f;
                float maxHeightPercent = 0f;

                maxWidthPercent = (float)Width / (float)bestWidth;
                maxHeightPercent = (float)Height / (float)bestHeight;

                // The smaller ratio wins so both sides fit. For example, 1600x1200 into 800x800
                // gives ratios 0.5 and 0.667, so 0.5 is used and the result is 800x600. When one
                // side already fits, the other ratio is at most 1.
                if (maxHeightPercent < maxWidthPercent)
                    maxSizePercent = maxHeightPercent;
                else
                    maxSizePercent = maxWidthPercent;

                // Casting truncates, so 1000x333 at 0.1 gives 100x33; a side that truncates to 0,
                // as with a limit of 0, makes the Bitmap constructor throw.
                int newWidth = (int)(bestWidth * maxSizePercent);
                int newHeight = (int)(bestHeight * maxSizePercent);


                Bitmap b = new System.Drawing.Bitmap(newWidth, newHeight, PixelFormat.Format24bppRgb);

                b.SetResolution(image.HorizontalResolution, image.VerticalResolution);

                // Create a new graphics image from the bitmap and clear the image
                //  to white.
                Graphics g = Graphics.FromImage(b);
                // The target has no alpha channel, so transparent areas of the source turn white.
                g.Clear(System.Drawing.Color.White);
                // Specify the interpolation mode.
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;

                g.DrawImage(image,
                    new Rectangle(0, 0, newWidth, newHeight),
                    new Rectangle(0, 0, bestWidth, bestHeight),
                    GraphicsUnit.Pixel);

                g.Dispose();
                image.Dispose();

                return Image2ByteArray(b, format);
            }
        }
    }
}
