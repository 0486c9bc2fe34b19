/*
 * Maps a file extension, given without a dot and matched case-insensitively, to one of the
 * category strings PICTURE, OfficeControl, VIDEO or GIF.
 */
namespace Evtavo.Platform.Global
{
   public static class ExtendFileName
    {
        public static string ExtendFileNameToType(string exFileName)
        {
            // A null argument throws on ToLower, and an extension with a leading dot such as .jpg
            // matches no case.
            switch (exFileName.ToLower())
            {
                case "jpg":
                case "jpeg":
                case "png":
                case "bmp":
                case "webp":
                    {
                        return "PICTURE";
                    }
                case "doc":
                case "docx":
                case "xlsx":
                case "xls":
                case "ppt":
                case "pptx":
                    {
                        return "OfficeControl";
                    }
                case "3gp":
                case "wmv":
                case "dat":
                case "asf":
                case "webm":
                case "flv":
                case "mov":
                case "mp4":
                case "mkv":
                case "ts":
                case "vob":
                case "mpg":
                case "avi":
                    {
                        return "VIDEO";
                    }
                // gif is kept out of the PICTURE group and gets its own GIF category.
                case "gif":
                    {
                        return "GIF";
                    }
                // An empty extension returns an empty string, while any unlisted extension returns
                // null, so callers can tell the two cases apart.
                case "":
                    {
                        return "";
                    }
                default:
                    {
                        return null;
                    }
            }
        }
    }
}
