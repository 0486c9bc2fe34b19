namespace Evtavo.Platform.Helper.OfficeBLL
{
    /// <summary>
    /// The spreadsheet renderer (excelTools) behind the office widgets: CloseJS frees every sheet it still holds,
    /// when an editor closes.
    /// </summary>
    public static class ExcelBLL
    {
        // Kept for the native call's lifetime, so the callback is not collected while the tool runs.
        private static readonly OfficeByCPP.getImageCallback closed = (res, json) => { };

        public static void CloseJS()
        {
            OfficeByCPP._closeExcelAllCache(closed);
        }
    }
}
