/*
 * Cuts a horizontal strip image into equal-width tiles and converts bitmaps between System.Drawing
 * and WPF imaging. The two SplitToolbarPNG overloads share one slicing loop and differ only in
 * whether tiles go into a List or a WinForms ImageList. Both converters copy the pixels, so their
 * results do not share memory with the input.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace CyriLin
{
    internal static class GsImage
    {
        /// <summary>
        /// Tiles are cut left to right at full height. The count is Width / width in integer
        /// division, so a 100-pixel strip with width 16 gives 6 tiles and drops the last 4 columns,
        /// and width 0 throws DivideByZeroException.
        /// </summary>
        public static void SplitToolbarPNG(Bitmap bitmap, int width,out System.Collections.Generic.List<Bitmap> imageList )
        {
            imageList = new System.Collections.Generic.List<Bitmap>();
           
            int count = bitmap.Width /width;

            int i = 0,beginWidth=0;

            while(i<count)
            {
                Rectangle rect = new Rectangle(beginWidth, 0, width, bitmap.Height);
                Bitmap subBitmap = bitmap.Clone(rect, PixelFormat.DontCare);
                imageList.Add(subBitmap);
                i++;
                beginWidth += width;
            }

        }

        public static void SplitToolbarPNG(Bitmap bitmap, int width, out ImageList imageList)
        {
            imageList = new ImageList();

            int count = bitmap.Width / width;

            // The ImageList's ImageSize is set to one tile before any Add, so the added tiles keep
            // their size.
            imageList.ImageSize=new System.Drawing.Size(width, bitmap.Height);
           
            int i = 0, beginWidth = 0;

            while (i < count)
            {
                Rectangle rect = new Rectangle(beginWidth, 0, width, bitmap.Height);
                Bitmap subBitmap = bitmap.Clone(rect, PixelFormat.DontCare);
                imageList.Images.Add(subBitmap);
                i++;
                beginWidth += width;
            }

        }

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(System.IntPtr hObject);

        //Bitmap 转换到 BitmapSource
        public static BitmapSource BitmapToBitmapSource(Bitmap bitmap)
        {
            // The source copies the pixels, so the GDI bitmap that GetHbitmap made is deleted after.
            System.IntPtr hBitmap = bitmap.GetHbitmap();
            try
            {
                return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, System.IntPtr.Zero,
                    Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
            }
        }


        //BitmapSource 转换到 Bitmap
        public static unsafe System.Drawing.Bitmap BitmapSourceToBitmap(BitmapSource bmpSource, int width, int height)
        {
            // Assumes 4 bytes per pixel and that width and height match bmpSource; the rows are
            // copied packed, with no padding.
            int stride = width * 4;
            byte[] pixelBuffer = new byte[stride * height];
            bmpSource.CopyPixels(pixelBuffer, stride, 0);
            // The buffer is pinned only while the wrapping Bitmap reads it. Copying into a new
            // Bitmap before the fixed block ends keeps the returned bitmap valid afterwards.
            fixed (byte* intPtr=pixelBuffer)
            {
                System.IntPtr ptr = new System.IntPtr(intPtr);
                using (System.Drawing.Bitmap pinned = new System.Drawing.Bitmap(width, height, stride, System.Drawing.Imaging.PixelFormat.Format32bppPArgb, ptr))
                    return new System.Drawing.Bitmap(pinned);

            }
           
        }




    }
}
