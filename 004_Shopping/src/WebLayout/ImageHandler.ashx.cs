/*
 * HTTP handler that serves an uploaded image, scaled to fit a requested box and stamped with a
 * faint text watermark. ProcessRequest reads the file name, folder and box size from the query
 * string and maps them to a physical path. getResizedImage returns a new bitmap for that path, or
 * null when the file does not exist. The watermark is drawn onto that bitmap, which is then
 * written to the response in the format matching the file's extension.
 */
using System;
using System.Web;
using System.IO;
using System.Drawing;
using System.Web.Configuration;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace WebLayout
{
    public class ImageHandler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            // The watermark text; its length sets the font size below.
            string _watermarktext = "www.talvivia.com";
            // The h value lands in _cropwidth and the w value in _cropheight, but the call below
            // passes them in swapped order, so getResizedImage gets w as its target width and h as
            // its target height. For example, h=70&w=400 fits the image into a box 400 wide and 70
            // tall. A missing or non-numeric value throws here.
            int _cropwidth = int.Parse(context.Request.QueryString["h"].ToString());
            int _cropheight = int.Parse(context.Request.QueryString["w"].ToString());
            string _filename = context.Request.QueryString["file"].ToString();

            // An empty file value falls back to a default image name in the same folder.
            if (string.IsNullOrEmpty(_filename))
            {
                _filename = "partner1.png";
            }  
            string _filelocation = context.Request.QueryString["file_location"].ToString();
            string _filepath = context.Server.MapPath(_filelocation + "/" + _filename);

            // A null result means the file was not found, and the handler then writes nothing.
            Bitmap bitmap = getResizedImage(_filepath, _cropheight, _cropwidth);
            if (bitmap != null)
            {
                // The font size is the image width divided by the text length using integer
                // division, so the text spans roughly the width; for example, a width of 400 with
                // a 16-character text gives 25. A width smaller than the text length gives 0,
                // which the Font constructor rejects.
                int emSize = (int)(bitmap.Width / _watermarktext.Length);
                // The anchor is the image center. With center alignment the text is centered
                // horizontally on it and runs downward from the middle.
                int w = bitmap.Width / 2;
                int h = bitmap.Height / 2;

                StringFormat strFormat = new StringFormat();
                strFormat.Alignment = StringAlignment.Center;
                strFormat.FormatFlags = StringFormatFlags.NoWrap;

                Graphics Graph = Graphics.FromImage(bitmap);
                MemoryStream myMemoryStream = new MemoryStream();
                // White at alpha 70 out of 255 keeps the watermark faint over the picture.
                Graph.DrawString(_watermarktext, new Font("Arial", emSize, FontStyle.Regular), new SolidBrush(Color.FromArgb(70, 255, 255, 255)), w, h, strFormat);

                string ext = Path.GetExtension(_filepath);
                // Each supported extension is re-encoded in its own format and sent with the
                // matching content type. Any other extension writes no body.
                switch (ext.ToLower())
                {
                    case ".jpg":
                    case ".jpeg":
                        {
                            MemoryStream ms = new MemoryStream();
                            bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                            byte[] buffer = ms.GetBuffer();
                            context.Response.ContentType = "image/jpeg";
                            context.Response.BinaryWrite(buffer);
                            bitmap.Dispose();
                            ms.Close();
                            // Response.End stops the request here, so the statements after it in
                            // this case do not run.
                            context.Response.End();
                            break;
                        }
                    case ".png":
                        {
                            MemoryStream ms = new MemoryStream();
                            bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                            byte[] buffer = ms.GetBuffer();
                            context.Response.ContentType = "image/png";
                            context.Response.BinaryWrite(buffer);
                            bitmap.Dispose();
                            ms.Close();
                            context.Response.End();
                            break;
                        }
                    case ".gif":
                        {
                            MemoryStream ms = new MemoryStream();
                            bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                            byte[] buffer = ms.GetBuffer();
                            context.Response.ContentType = "image/gif";
                            context.Response.BinaryWrite(buffer);
                            bitmap.Dispose();
                            ms.Close();
                            context.Response.End();
                            break;
                        }
                    default:
                        break;
                }

                // Releases the bitmap on the path where no case wrote a response.
                bitmap.Dispose();
            }
        }

        /// <summary>
        /// Scales the image at psFilePath to fit within piTargetWidth by piTargetHeight while
        /// keeping its aspect ratio. The returned bitmap has exactly the scaled size. Returns null
        /// when the file does not exist, and disposes the source bitmap before returning.
        /// </summary>
        private Bitmap getResizedImage(String psFilePath, int piTargetWidth, int piTargetHeight)
        {
            // Does the file exist first
            if (!File.Exists(psFilePath))
                return null;

            // Get the image
            Bitmap bmp = new Bitmap(psFilePath);

            // We need to know the original width and height
            int iOriginalWidth = bmp.Width;
            int iOriginalHeight = bmp.Height;

            // Image should be done as fit the dimensions given
            int iWidth = Convert.ToInt32(piTargetWidth);
            int iHeight = Convert.ToInt32(piTargetHeight);

            int iCalcHeight;
            int iCalcWidth;


            // An image no larger than the box in both directions keeps its own size and is never
            // enlarged.
            if (iOriginalHeight <= iHeight && iOriginalWidth <= iWidth)
            {
                iCalcHeight = iOriginalHeight;
                iCalcWidth = iOriginalWidth;
            }
            else
            {
                // Comparing aspect ratios finds the limiting side. When the box is relatively
                // wider than the image, height is pinned and width follows: an 800x400 image in a
                // 400x70 box has a box ratio of about 5.71 against 2.0, giving height 70 and width
                // floor(2.0 * 70) = 140. Otherwise width is pinned: 800x200 in 100x100 gives width
                // 100 and height floor(100 / 4) = 25.
                float dblScaleTarget = (float)iWidth / (float)iHeight;
                float dblScaleImage = (float)iOriginalWidth / (float)iOriginalHeight;

                if (dblScaleTarget > dblScaleImage)
                {
                    iCalcHeight = iHeight;
                    iCalcWidth = ((int)Math.Floor(dblScaleImage * iHeight));
                }
                else
                {
                    iCalcHeight = ((int)Math.Floor(iWidth / dblScaleImage));
                    iCalcWidth = iWidth;
                }

                // Keeps both sides within the box.
                iCalcWidth = iCalcWidth > iWidth ? iWidth : iCalcWidth;
                iCalcHeight = iCalcHeight > iHeight ? iHeight : iCalcHeight;
            }

            // The canvas has the scaled size, not the full box, so the output carries no padding.
            // The transparent fill covers the whole canvas before drawing.
            Bitmap canvas = new Bitmap(iCalcWidth, iCalcHeight);
            // Now create a canvas for our new image
            Graphics graphic = Graphics.FromImage(canvas);
            graphic.FillRectangle(new SolidBrush(Color.Transparent), new Rectangle(0, 0, iWidth, iHeight));

            // Work out the placement for the image
            int iLeft = (iWidth - iCalcWidth) / 2;
            int iTop = (iHeight - iCalcHeight) / 2;

            // Draw the image onto the canvas - high quality please
            graphic.InterpolationMode = InterpolationMode.HighQualityBicubic;
            // Draws the whole source image, stretched into the canvas from its top-left corner,
            // using high-quality bicubic filtering.
            graphic.DrawImage(bmp, 0, 0, iCalcWidth, iCalcHeight);

            if (graphic != null)
                graphic.Dispose();
            if (bmp != null)
                bmp.Dispose();
            return canvas;
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
