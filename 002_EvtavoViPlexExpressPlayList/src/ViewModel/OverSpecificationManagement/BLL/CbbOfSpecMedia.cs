/*
 * Provides one shared instance whose creation reads a JSON metadata file from the application work
 * path and passes it, together with a log file path, to CbbWrapper.nInitCBBCtrl. Each later method
 * encodes its string as UTF-8 bytes and forwards it, with the caller's callback, to the matching
 * CbbWrapper call, returning that call's int result unchanged.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Evtavo.Platform.Global;
using System;
using System.IO;
using System.Text;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel.OverSpecificationManagement.BLL
{
    public class CbbOfSpecMedia
    {
        /// <summary>
        /// The first read of this property runs the constructor; every later read returns the same
        /// object.
        /// </summary>
        public static CbbOfSpecMedia Instance
        {
            get
            {
                return lazy.Value;
            }
        }

        /// <summary>
        /// If the metadata file cannot be read, the exception propagates out of the first Instance
        /// access, and Lazy caches it for later accesses too.
        /// </summary>
        private CbbOfSpecMedia()
        {
            try
            {
                string SrcMetadataPath = Evtavo.Platform.Global.ConfigFileManager.AppWorkPath + "\\File\\JsonFile\\SuperspecDatabase.json";
                // This log file path, not a directory, is what nInitCBBCtrl receives as
                // cbbRootDir.
                string CBBLogPath = Path.Combine(Evtavo.Platform.Global.ConfigFileManager.ConfigPath, "LogFile", "cBBLog.txt");
                string cbbMetadata;
                using (System.IO.StreamReader reader = new System.IO.StreamReader(SrcMetadataPath))
                {
                    cbbMetadata = reader.ReadToEnd();
                }
                this.nInitCBBCtrl(cbbMetadata, CBBLogPath);//初始化
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private static readonly Lazy<CbbOfSpecMedia> lazy =
        new Lazy<CbbOfSpecMedia>(() => new CbbOfSpecMedia());
        public int nInitCBBCtrl(string srcMetadata, string cbbRootDir)
        {
            // Both strings cross the wrapper boundary as UTF-8 byte arrays, not as .NET strings.
            int initResult = CbbWrapper.nInitCBBCtrl(System.Text.Encoding.UTF8.GetBytes(srcMetadata), System.Text.Encoding.UTF8.GetBytes(cbbRootDir));

            return initResult;
        }
        public int nGetSpecMediaInfoParseExp(string filePath, ExportCbbCallback callback)
        {
            int analysisResult = CbbWrapper.nGetSpecMediaInfoParseExp(System.Text.Encoding.UTF8.GetBytes(filePath), callback);

            return analysisResult;
        }
        public int nOverSpecProgramRulingExp(string programInfo, ExportCbbCallback callback)
        {
            int programRulingResult = CbbWrapper.nOverSpecProgramRulingExp(System.Text.Encoding.UTF8.GetBytes(programInfo), callback);
            return programRulingResult;
        }
        public int nSpecMediaTranscodingExp(string transcodeInfo, ExportCbbCallback callback)
        {
            int TranscodingResult = CbbWrapper.nSpecMediaTranscodingExp(System.Text.Encoding.UTF8.GetBytes(transcodeInfo), callback);
            return TranscodingResult;
        }
        public int nCancelMediaTranscoding(bool cancelMediaTranscodingInfo, ExportCbbCallback callback)
        {
            // The request body is a fixed JSON literal, whatever argument the caller passes.
            int nCancelTranscodingResult = CbbWrapper.nCancelMediaTranscodingExp(System.Text.Encoding.UTF8.GetBytes("{\"isCcancelTranscod\":true}"), callback);
            return nCancelTranscodingResult;
        }
    }
}
