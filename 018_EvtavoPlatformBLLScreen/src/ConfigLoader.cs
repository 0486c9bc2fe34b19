/*
 * Reads config.xml from the working directory and exposes four of its text values as static
 * read-only properties. Load must run before any getter is used, because every field stays null
 * until then. Calling Load again re-reads the file and overwrites all four values.
 */
using System.Xml;


namespace Evtavo.Platform.BLL.Screen
{
  public class ConfigLoader
  {
    private static XmlDocument doc;
    private static string user;
    private static string passwd;
    private static string dbFile;
    private static string dbCon;

    public static string User
    {
      get
      {
        return ConfigLoader.user;
      }
    }

    public static string Passwd
    {
      get
      {
        return ConfigLoader.passwd;
      }
    }

    public static string DbFile
    {
      get
      {
        return ConfigLoader.dbFile;
      }
    }

    public static string DbCon
    {
      get
      {
        return ConfigLoader.dbCon;
      }
    }

    public static void Load()
    {
      ConfigLoader.doc = new XmlDocument();
      ConfigLoader.doc.Load("config.xml");
      XmlElement documentElement = ConfigLoader.doc.DocumentElement;
      // SelectSingleNode returns null for an absent path, so a missing element throws on InnerText
      // and leaves that field and the ones after it as they were.
      ConfigLoader.user = documentElement.SelectSingleNode("/config/screen/user").InnerText;
      ConfigLoader.passwd = documentElement.SelectSingleNode("/config/screen/passwd").InnerText;
      ConfigLoader.dbFile = documentElement.SelectSingleNode("/config/sqlit/file").InnerText;
      ConfigLoader.dbCon = documentElement.SelectSingleNode("/config/sqlit/con").InnerText;
    }
  }
}
