/*
 * Turns a presentation file into one JPEG per slide, trying a WPS automation object first and
 * PowerPoint interop only if that throws. ConvertPptToImages checks the input, creates a
 * timestamped output folder and calls the WPS converter; on any exception it logs the error and
 * calls the Office converter instead. errorCode reports a busy file (1) or failure of both
 * converters (2). Each converter opens the presentation, exports slides as 1.jpg, 2.jpg and so on,
 * then closes, quits and releases its COM objects in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Evtavo.Platform.Global;


namespace Evtavo.Platform.Helper.OfficeHelper
{
    public static class PPTHelper
    {

        /// <summary>
        /// Returns the image paths, or null for a missing, busy or zero-length file; errorCode is
        /// only written for the busy case and the double-failure case, so callers need to preset
        /// it.
        /// </summary>
        public static List<string> ConvertPptToImages(string pptfile, ref int errorCode, string savedirectory = "")
        {
            if (!File.Exists(pptfile))
            {
                return null;
            }
            if (FileHelper.IsFileInUse(pptfile))
            {
                errorCode = 1;//文件正在被使用
                return null;
            }
            FileInfo fileInfo = new FileInfo(pptfile);
            if (fileInfo.Length == 0)
            {
                return null;
            }
            List<string> filelist = new List<string>();
            string name = Path.GetFileNameWithoutExtension(pptfile);
            // With no folder given, the path becomes ConfigPath\OfficeWidgetImage\<name>\<14-digit
            // timestamp>, so "deck.pptx" goes under OfficeWidgetImage\deck\ and each later run in
            // a different second gets its own folder.
            savedirectory = string.IsNullOrWhiteSpace(savedirectory) ? Path.Combine(ConfigFileManager.ConfigPath, "OfficeWidgetImage") : savedirectory;
            savedirectory = Path.Combine(savedirectory, name, DateTime.Now.ToString("yyyyMMddHHmmss"));
            Directory.CreateDirectory(savedirectory);
            string copypptfile = savedirectory + Path.GetFileName(pptfile);
            // The finally block below deletes this copy whatever the outcome.
            FileManager.CopyFile(pptfile, copypptfile);
            try
            {
                filelist = ConvertPptToImagesThroughWPS(pptfile, savedirectory);
            }
            catch (Exception wpsEx)
            {
                FileManager.WriteToFileAppend(DataUtil.ExeFailLogPath, "ConvertPptToImages wpsEx " + wpsEx.Message + "\n" + wpsEx.StackTrace);
                //WPS转换文档生成异常，改用office转换
                try
                {
                    // Any exception from the WPS path lands here, including failure to create the
                    // WPS object.
                    filelist = ConvertPptToImagesThroughOffice(pptfile, savedirectory);
                }
                catch (Exception officeEx)
                {
                    FileManager.WriteToFileAppend(DataUtil.ExeFailLogPath, "ConvertPptToImages officeEx " + officeEx.Message + "\n" + officeEx.StackTrace);
                    // When both converters throw, filelist is still the empty list created above,
                    // so the caller gets an empty non-null list plus errorCode 2; images already
                    // written before a throw are not returned.
                    errorCode = 2;//说明机器没装了WPS和office ，直接判断生成失败
                }

            }
            finally
            {
                FileManager.DeleteFile(copypptfile);

            }
            return filelist;

        }


        public static List<string> ConvertPptToImagesThroughOffice(string pptfile, string savedirectory = "")
        {

            List<string> filelist = new List<string>();

            Microsoft.Office.Interop.PowerPoint.Application pptApplication = null;
            Microsoft.Office.Interop.PowerPoint.Presentation pptPresentation = null;
            try
            {

                pptApplication = new Microsoft.Office.Interop.PowerPoint.Application();

                // The three flags open the file read-only, not as untitled, and without a window.
                pptPresentation = pptApplication.Presentations.Open(pptfile, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse);

                int slidecount = pptPresentation.Slides.Count;
                // Slide indexes start at 1 and double as file names, so the list order matches
                // slide order.
                for (int index = 1; index <= slidecount; index++)
                {
                    Microsoft.Office.Interop.PowerPoint.Slide slide = pptPresentation.Slides[index];
                    string imagefilename = Path.Combine(savedirectory, index.ToString() + ".jpg");
                    slide.Export(imagefilename, "JPG", 2835, 0);
                    filelist.Add(imagefilename);
                }


            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Close comes before Quit, then both wrappers are released and GC.Collect runs so
                // no managed references keep the PowerPoint process alive.
                if (pptPresentation != null)
                {
                    pptPresentation.Close();

                }
                if (pptApplication != null)
                {
                    pptApplication.Quit();
                }
                if (pptPresentation != null)
                {
                    Marshal.ReleaseComObject(pptPresentation);
                }
                if (pptApplication != null)
                {
                    Marshal.ReleaseComObject(pptApplication);
                }
                pptPresentation = null;
                pptApplication = null;

                GC.Collect();
            }
            return filelist;

        }


        public static List<string> ConvertPptToImagesThroughWPS(string pptfile, string savedirectory = "")
        {

            List<string> filelist = new List<string>();
            // This runs outside the try: if the ProgID is not registered, GetTypeFromProgID
            // returns null, CreateInstance throws, and the caller falls back to Office.
            dynamic pptApplication = Activator.CreateInstance(Type.GetTypeFromProgID("KWPP.Application"));
            dynamic pptPresentation = null;
            try
            {

                pptPresentation = pptApplication.Presentations.Open(pptfile);
                int slidecount = pptPresentation.Slides.Count;
                for (int index = 1; index <= slidecount; index++)
                {
                    dynamic slide = pptPresentation.Slides[index];
                    string imagefilename = Path.Combine(savedirectory, index.ToString() + ".jpg");
                    // Only the filter and width are passed here, unlike the Office call, which
                    // also passes a height of 0.
                    slide.Export(imagefilename, "JPG", 2835);
                    filelist.Add(imagefilename);
                }

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {

                // Cleanup mirrors the Office version: close, quit, release, collect.
                if (pptPresentation != null)
                {
                    pptPresentation.Close();

                }
                if (pptApplication != null)
                {
                    pptApplication.Quit();
                }
                if (pptPresentation != null)
                {
                    Marshal.ReleaseComObject(pptPresentation);
                }
                if (pptApplication != null)
                {
                    Marshal.ReleaseComObject(pptApplication);
                }
                pptPresentation = null;
                pptApplication = null;
                GC.Collect();
            }
            return filelist;
        }


    }
}
