/*
 * Rearranges one strip image into a folded layout. GetFoldImage loads the image and records the
 * fold direction in the shared IsVer flag. InitImage then redraws the image onto a
 * RealWidth×RealHeight canvas, shifted by FirstOff along the fold axis. CutImage slices that
 * canvas into consecutive pieces along the same axis and places each piece at its LayoutItems
 * position on a new canvas. Both images are saved as PNG files under
 * ConfigFileManager.TempFilePath, named from the model's uuid, and reloaded with
 * FileManager.GetImage. InitImage and the multi-piece CutImage read IsVer, so GetFoldImage must
 * run first.
 */
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Model.JsonModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Evtavo.ViPlex.Express.Views.Controls.Fold
{
    public static class FoldHelper
    {
        /// <summary>
        /// Builds the folded image only so that uuid + ".png" is written to the temp folder, and
        /// discards the bitmap. Returns that file's path, or null if building failed or the file is
        /// absent.
        /// </summary>
        public static string GetFoldImagePath(string imagePath,FoldModel foldModel)
        {
            var imagesource = GetFoldImage(imagePath, foldModel);
            if (imagesource == null) return null;

            var path = Path.Combine(ConfigFileManager.TempFilePath, foldModel.uuid + ".png");
            if (File.Exists(path))
                return path;

            return null;
        }


        /// <summary>
        /// GetFoldImage sets this flag and InitImage and CutImage read it, so calling them directly
        /// uses whatever the last GetFoldImage call left (false, meaning horizontal, before any
        /// call).
        /// </summary>
        private static bool IsVer = false;
        /// <summary>
        /// Returns null for a missing image file, a null model, an offset longer than the fold
        /// axis, or any exception, which is swallowed. A maxWidth or maxHeight of 0 means no limit.
        /// </summary>
        public static BitmapSource GetFoldImage(string imagePath,FoldModel foldModel,int maxWidth=0,int maxHeight=0)
        {
            try
            {
                if (!File.Exists(imagePath)) return null;

                if (foldModel == null) return null;

                IsVer = foldModel.Orientation == "VERTICAL";

                var bitmapImg = FileManager.GetImage(imagePath);

                var init=InitImage(imagePath, foldModel.RealWidth, foldModel.RealHeight, foldModel.FirstOff, foldModel.uuid);
                if (init == null) return null;

                int width = 0, height = 0;
                // In vertical mode the pieces sit side by side, so the output width is the sum of
                // their widths and its height is the lowest bottom edge; horizontal mode swaps the
                // roles. Example: two 100×200 items at X 0 and 100 give 200×200. An empty or null
                // LayoutItems makes Max or Sum throw, which ends in the catch and returns null.
                if (IsVer)
                {
                    width = foldModel.LayoutItems.Sum(x => x.Width);
                    height = foldModel.LayoutItems.Max(x => x.Height + x.Y);
                }
                else
                {
                    height = foldModel.LayoutItems.Sum(x => x.Height);
                    width = foldModel.LayoutItems.Max(x => x.Width + x.X);
                }

                return CutImage(init, foldModel.LayoutItems?.ToList(), width, height,
                    firstOff: foldModel.FirstOff, guid: foldModel.uuid,
                    maxWidth: maxWidth, maxHeight: maxHeight);


            }
            catch (Exception)
            {

            }

            return null;
        }



        /// <summary>
        /// Draws each piece at its layout rectangle on a w×h canvas, saves the result as guid +
        /// ".png" (overwriting any earlier file) and returns the reloaded image.
        /// </summary>
        public static BitmapSource CutImage(BitmapSource bitmapSource, List<LayoutBase> list, int w, int h,int firstOff,string guid,int maxWidth=0,int maxHeight=0)
        {
            //图片拼接
            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext context = drawingVisual.RenderOpen())
            {
                  int i = 0;
                foreach (var item in list)
                {
                    Rect rect = new Rect();
                    // The first piece is widened backwards by firstOff in both the cut and the
                    // target, so the blank band InitImage left lands before the item's position,
                    // off the canvas when that position is 0.
                    if (i == 0)
                    {
                        if (IsVer)
                        {
                            rect = new Rect { X = item.X, Y = item.Y - firstOff, Width = item.Width, Height = item.Height + firstOff };
                        }
                        else
                        {
                            rect = new Rect { X = item.X - firstOff, Y = item.Y, Width = item.Width +firstOff, Height = item.Height };
                        }
                    }
                    else
                    {
                        rect = new Rect { X = item.X, Y = item.Y, Width = item.Width, Height = item.Height };
                    }

                    // A piece is cut at firstOff plus the lengths of all earlier pieces. Vertical
                    // example with firstOff 20 and heights 200, 200: piece 0 is cut from Y 0 with
                    // height 220, and piece 1 from Y 220 with height 200.
                    Rect cutrect = new Rect();
                    if (IsVer)
                    {
                        var z = list.Take(i)?.Sum(x => x.Height) + firstOff;
                        

                        cutrect.X = 0;
                        cutrect.Width = item.Width;

                        if (i == 0)
                        {
                            cutrect.Y = 0;
                            cutrect.Height = item.Height + firstOff;
                        }
                        else
                        {
                            cutrect.Y = z.Value;
                            cutrect.Height = item.Height;
                        }

                    }
                    else
                    {
                        var z = list.Take(i)?.Sum(x => x.Width) + firstOff;
                        
                        cutrect.Y = 0;
                        if (i == 0)
                        {
                            cutrect.X = 0;
                            cutrect.Width = item.Width + firstOff;
                        }
                        else
                        {
                            cutrect.X = z.Value;
                            cutrect.Width = item.Width;
                        }
                        cutrect.Height = item.Height;
                    }



                    // A piece that crosses maxHeight (or maxWidth below) is cut short to the
                    // remaining space, drawn, and ends the loop, so later pieces are never drawn.
                    // If no space remains, the loop stops without drawing.
                    if (maxHeight>0)
                    {
                        if (rect.Y + rect.Height> maxHeight)
                        {
                            var vh = maxHeight - rect.Y;

                            if (vh==0)
                            {
                                break;
                            }

                            rect.Height = vh;
                            cutrect.Height = vh;

                            context.DrawImage(CutImage(bitmapSource, cutrect), rect);
                            break;
                        }
                    }

                    if (maxWidth > 0)
                    {
                        if (rect.X + rect.Width > maxWidth)
                        {
                            var vh = maxWidth - rect.X;

                            if (vh == 0)
                            {
                                break;
                            }

                            rect.Width = vh;
                            cutrect.Width = vh;

                            context.DrawImage(CutImage(bitmapSource, cutrect), rect);
                            break;
                        }
                    }

                    context.DrawImage(CutImage(bitmapSource, cutrect), rect);
                    i++;
                }


                // Close commits the drawing before Render. Areas that no piece covers stay
                // transparent in the 96 DPI premultiplied-alpha bitmap.
                context.Close();

                RenderTargetBitmap bitmap = new RenderTargetBitmap(
                    w,
                    h,
                    96,
                    96,
                    PixelFormats.Pbgra32);
                bitmap.Render(drawingVisual);


                var path = Path.Combine(ConfigFileManager.TempFilePath, guid + ".png");

                var pngEncoder = new PngBitmapEncoder();
                pngEncoder.Frames.Add(BitmapFrame.Create(bitmap));

                using (var fileStream = new System.IO.FileStream(path, System.IO.FileMode.Create))
                {
                    pngEncoder.Save(fileStream);
                }

                return FileManager.GetImage(path);
            }
        }



        /// <summary>
        /// Truncates each coordinate to int (10.7 becomes 10), crops, and wraps the result in a
        /// BitmapFrame. A rectangle reaching outside the source makes CroppedBitmap throw, and
        /// GetFoldImage's catch turns that into null.
        /// </summary>
        public static BitmapSource CutImage(BitmapSource bitmapSource, Rect cut1)
        {
            var cropRect = new System.Windows.Int32Rect();
            cropRect.X = (int)cut1.X;
            cropRect.Y = (int)cut1.Y;
            cropRect.Width = (int)cut1.Width;
            cropRect.Height = (int)cut1.Height;

            var cut = new CroppedBitmap(bitmapSource, cropRect);

            var dstImageSource = BitmapFrame.Create(cut);
            return dstImageSource;
        }



        public static System.Drawing.Rectangle rectangle { get; set; }


        /// <summary>
        /// Scales the image to the canvas size minus firstOff along the fold axis and draws it
        /// shifted by firstOff, leaving a transparent band at the start. Saves the result as guid +
        /// "Init.png". Returns null when firstOff exceeds that axis's length.
        /// </summary>
        public static BitmapSource InitImage(string imagePath, int w, int h, int firstOff,string guid)
        {

            if (IsVer)
            {
                if (h - firstOff < 0) return null;
            }
            else
            {
                if (w - firstOff < 0) return null;
            }

            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext context = drawingVisual.RenderOpen())
            {
                if (IsVer)
                {
                    context.DrawImage(FileManager.GetImage(imagePath), new Rect { X = 0, Y = firstOff, Width = w, Height = h - firstOff });
                }
                else
                {
                    context.DrawImage(FileManager.GetImage(imagePath), new Rect { X = firstOff, Y = 0, Width = w - firstOff, Height = h});
                }

                context.Close();

                RenderTargetBitmap bitmap = new RenderTargetBitmap(
                    w,
                    h,
                    96,
                    96,
                    PixelFormats.Pbgra32);
                bitmap.Render(drawingVisual);


                var path = Path.Combine(ConfigFileManager.TempFilePath, guid + "Init.png");

                var pngEncoder = new PngBitmapEncoder();
                pngEncoder.Frames.Add(BitmapFrame.Create(bitmap));

                using (var fileStream = new System.IO.FileStream(path, System.IO.FileMode.Create))
                {
                    pngEncoder.Save(fileStream);
                }

                return FileManager.GetImage(path);
            }
        }
    }
}
