/*
 * Scales an image to fit inside a fixed width and height while keeping its aspect ratio. The
 * result is centred on a white 24-bit canvas of exactly that size. FixedSize picks the smaller
 * scale factor and splits the leftover space evenly along the other axis. It then draws the image
 * with bicubic interpolation.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace LorviVik.Models
{
    public static class resimboyutlandir
    {
        private enum AnchorPosition
        {
            Top,
            Center,
            Bottom,
            Left,
            Right
        }
        private enum Dimensions
        {
            Width,
            Height
        }

        public static Image FixedSize(Image imgPhoto, int Width, int Height)
        {
            int sourceWidth = imgPhoto.Width;
            int sourceHeight = imgPhoto.Height;
            int sourceX = 0;
            int sourceY = 0;
            int destX = 0;
            int destY = 0;

            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            nPercentW = ((float)Width / (float)sourceWidth);
            nPercentH = ((float)Height / (float)sourceHeight);
            // The smaller ratio wins so the whole image fits. For example, 800x400 into 200x200
            // gives W 0.25 and H 0.5. That takes the else branch: nPercent is 0.25 and destY is
            // (200-100)/2 = 50, so the image is drawn at 200x100.
            if (nPercentH < nPercentW)
            {
                nPercent = nPercentH;
                destX = (int)((Width -
                              (sourceWidth * nPercent)) / 2);
            }
            else
            {
                nPercent = nPercentW;
                destY = (int)((Height -
                              (sourceHeight * nPercent)) / 2);
            }

            // The int casts truncate, so the scaled size can fall a pixel short. White canvas then
            // shows at the edge.
            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            // The caller owns the returned bitmap and must dispose it. imgPhoto is left
            // undisposed.
            Bitmap bmPhoto = new Bitmap(Width, Height,
                              PixelFormat.Format24bppRgb);
            bmPhoto.SetResolution(imgPhoto.HorizontalResolution,
                             imgPhoto.VerticalResolution);

            Graphics grPhoto = Graphics.FromImage(bmPhoto);
            // The white fill shows in the bands left uncovered on the shorter axis.
            grPhoto.Clear(Color.White);
            grPhoto.InterpolationMode = InterpolationMode.HighQualityBicubic;

            grPhoto.DrawImage(imgPhoto,
                new Rectangle(destX, destY, destWidth, destHeight),
                new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight),
                GraphicsUnit.Pixel);

            grPhoto.Dispose();
            return bmPhoto;
        }
    }
}
