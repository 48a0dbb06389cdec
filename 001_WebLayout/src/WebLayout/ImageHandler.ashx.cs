/*
 * Serves an image picked by the query values "file", "file_location", "w" and "h". It returns 404
 * unless the mapped path lies inside /Uploads or /countryflags. Otherwise it shrinks the image to
 * fit the given box while keeping its aspect ratio, draws a translucent text watermark and writes
 * the result as JPEG, PNG or GIF according to the file's extension. IsReusable is false, so each
 * request gets its own handler.
 */
using System;
using System.IO;
using System.Web;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace WebLayout
{
    public class ImageHandler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            // The watermark text; its length also sets the font size below.
            string MailSuffix = "www.directory-portal.example";
            int pHeigth = int.Parse(context.Request.QueryString["h"].ToString());
            int pWidth = int.Parse(context.Request.QueryString["w"].ToString());
            string fileInDirectory = context.Request.QueryString["file"].ToString();
            string readFromLocation = context.Request.QueryString["file_location"].ToString();

            // For example file_location "/Uploads/X/MyPhotos" and file "a.png" map to the physical
            // "Uploads\X\MyPhotos\a.png".
            string imagePath = context.Server.MapPath(readFromLocation + "/" + fileInDirectory);
            // The check uses the fully resolved path, so a ".." segment that leads out of both
            // folders gets a 404.
            if (!IsInsideFolder(imagePath, context.Server.MapPath("/Uploads")) && !IsInsideFolder(imagePath, context.Server.MapPath("/countryflags")))
            {
                context.Response.StatusCode = 404;
                return;
            }
            Bitmap SourceImage = getResizedImage(imagePath, pWidth, pHeigth);

            // The font size is the image width divided by the text length, so the text spans
            // roughly the width: a 300-pixel image with a 30-character text gets size 10.
            int fontsize = SourceImage.Width / MailSuffix.Length;
            int watermarkx = (SourceImage.Width / 2);
            int watermarky = (SourceImage.Height / 2);

            StringFormat strFormat = new StringFormat();
            strFormat.Alignment = StringAlignment.Center;
            strFormat.FormatFlags = StringFormatFlags.NoWrap;

            Graphics g = Graphics.FromImage(SourceImage);

            MemoryStream ms = new MemoryStream();
            // Alpha 70 of 255 makes the white text translucent. Center alignment centers it on the
            // image's middle column, and its top edge sits at the vertical middle.
            g.DrawString(MailSuffix, new Font("Arial", fontsize, FontStyle.Regular), new SolidBrush(Color.FromArgb(70, 255, 255, 255)), watermarkx, watermarky, strFormat);

            string extension = Path.GetExtension(imagePath);
            // Only .jpg, .jpeg, .png and .gif are written. Any other extension sends no body, and
            // the bitmap is disposed after the switch.
            switch (extension.ToLower())
            {
                case ".jpg": //image/jpeg
                case ".jpeg":
                    {
                        ms = new MemoryStream();
                        SourceImage.Save(ms, ImageFormat.Jpeg);
                        byte[] buffer = ms.GetBuffer();
                        context.Response.ContentType = "image/jpeg";
                        context.Response.BinaryWrite(buffer);
                        SourceImage.Dispose();
                        ms.Close();
                        // Response.End stops the request here, so the Dispose after the switch
                        // runs only for other extensions.
                        context.Response.End();
                        break;
                    }
                case ".png": //image/png
                    {
                        ms = new MemoryStream();
                        SourceImage.Save(ms, ImageFormat.Png);
                        byte[] buffer = ms.GetBuffer();
                        context.Response.ContentType = "image/png";
                        context.Response.BinaryWrite(buffer);
                        SourceImage.Dispose();
                        ms.Close();
                        context.Response.End();
                        break;
                    }
                case ".gif": //image/gif
                    {
                        ms = new MemoryStream();
                        SourceImage.Save(ms, ImageFormat.Gif);
                        byte[] buffer = ms.GetBuffer();
                        context.Response.ContentType = "image/gif";
                        context.Response.BinaryWrite(buffer);
                        SourceImage.Dispose();
                        ms.Close();
                        context.Response.End();
                        break;
                    }
            }
            SourceImage.Dispose();
        }

        private static bool IsInsideFolder(string filePath, string baseFolder)
        {
            // Both paths are made absolute, and the base gets exactly one trailing separator, so
            // "/Uploads2/x" does not pass as inside "/Uploads". The comparison ignores case.
            string fullPath = Path.GetFullPath(filePath);
            string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns null when the file does not exist; otherwise it returns a new bitmap of the
        /// fitted size that the caller must dispose.
        /// </summary>
        private Bitmap getResizedImage(string psFilePath, int piTargetWidth, int piTargetHeight)
        {
            if (System.IO.File.Exists(psFilePath))
            {
                Bitmap oSourceImage = new Bitmap(psFilePath);

                int piSourceWidth = oSourceImage.Width;
                int piSourceHeight = oSourceImage.Height;

                int tw = System.Convert.ToInt32(piTargetWidth);
                int th = System.Convert.ToInt32(piTargetHeight);

                int ow = 0; int oh = 0;

                // Images already inside the box are never enlarged.
                if (piSourceHeight <= th && piSourceWidth <= tw)
                {
                    // if the source image smaller than target no resize required so orignal width and original height is returned
                    oh = piSourceHeight;
                    ow = piSourceWidth;
                }
                else
                {
                    // The side that limits the fit is the one whose ratio is tighter. A 400x200
                    // source (ratio 2) in a 100x100 box (ratio 1) gets width 100 and height
                    // floor(100/2)=50; a 200x400 source gets height 100 and width 50.
                    float tragetRatio = (float)tw / (float)th;
                    float sourceRatio = (float)piSourceWidth / (float)piSourceHeight;
                    if (tragetRatio > sourceRatio)
                    {
                        oh = th;
                        ow = (int)Math.Floor(sourceRatio * (float)th);
                    }
                    else
                    {
                        oh = (int)Math.Floor((float)tw / sourceRatio);
                        ow = tw;
                    }

                    // Keeps rounding from pushing either side past the box.
                    ow = ow > tw ? tw : ow;
                    oh = oh > th ? th : oh;
                }

                Bitmap oTargetImage = new Bitmap(ow, oh);

                Graphics oGraphics = Graphics.FromImage(oTargetImage);

                oGraphics.FillRectangle(new SolidBrush(Color.Transparent), new Rectangle(0, 0, tw, th));

                int x = (tw - ow) / 2;
                int y = (th - oh) / 2;
                oGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                // The scaled source fills the whole new bitmap from its top-left corner, since the
                // bitmap is exactly ow by oh.
                oGraphics.DrawImage(oSourceImage, 0, 0, ow, oh);

                if (oGraphics != null)
                    oGraphics.Dispose();

                if (oSourceImage != null)
                    oSourceImage.Dispose();

                return oTargetImage;
            }
            else return null;
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
