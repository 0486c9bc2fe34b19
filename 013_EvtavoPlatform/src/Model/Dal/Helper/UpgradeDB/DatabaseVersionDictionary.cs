/*
 * Brings the user's SQLite database up to date with the application. DatabaseVersionDictionary
 * maps each known version string to its position in an ordered list. Upgrade uses those positions
 * to run one script file per version from the db folder beside the executable, covering the
 * versions after the user's recorded version up to the application's configured one. UpgradeForSql
 * instead makes sure a personal database exists and applies a fixed list of column additions. Both
 * back up DB.SQLite to DB.bak first, and both log failing statements to DBLog.txt and keep going.
 */
using Evtavo.Platform.DAL.Helper;
using Evtavo.Platform.Global;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace Evtavo.Platform.Model.Dal.Helper.UpgradeDB
{
    /// <summary>
    /// Builds the version-to-position lookup from VersionArray; array order is the upgrade order,
    /// so a new version belongs at the end.
    /// </summary>
    public class DatabaseVersionDictionary
    {
        public Dictionary<String, Int32> VersionToIndexDictionary;
        public readonly String[] VersionArray = {
            "V1.0.0.T1", "V1.1.0.S3", "V1.1.0.S3.M2", "V1.2.0.S2", "V1.2.0.S3", "V1.2.0.S3.M1", "V1.2.0.S3.M2",
            "V1.2.0.S3.M3", "V1.2.0.S3.M4","V1.2.0.S3.M5","V1.2.0.S3.M6","V1.2.0.S3.M7","V1.2.0.S3.M8",
            "V1.2.0.S3.M9","V1.2.0.S3.M10","V1.2.0.S3.M11"
         };

        public DatabaseVersionDictionary()
        {
            VersionToIndexDictionary = new Dictionary<string, int>();
            // Dictionary.Add throws on a repeated key, so every entry in VersionArray must be
            // unique or construction fails.
            for (Int32 i = 0; i < VersionArray.Length; i++)
            {
                VersionToIndexDictionary.Add(VersionArray[i], i);
            }
        }
    }

    public class DBUpgradeManager
    {
        /// <summary>
        /// 当程序更新后，对老版本数据库进行sql升级
        /// </summary>
        public static bool UpgradeForSql()
        {
            // The personal folder comes from the configuration file; the trailing backslash lets
            // file names be appended directly.
            String personalDbFolder = ConfigFileManager.GetValueByKey("PersonalFolder", 0) + "\\";
            String sourceDbPath = System.Windows.Forms.Application.StartupPath + "\\" + "DB.SQLite";

            // The database shipped beside the executable is copied only when the user has none, so
            // an existing user database is never overwritten here.
            if (!File.Exists(personalDbFolder + "DB.SQLite") && File.Exists(sourceDbPath))
            {
                File.Copy(sourceDbPath, personalDbFolder + "DB.SQLite");
            }
            // No database and none shipped: it is created from the schema.
            Db.CreateIfMissing(personalDbFolder + "DB.SQLite");
            //检测数据库文件是否存在
            if (!File.Exists(personalDbFolder + "DB.SQLite"))
            {
                // If the file is still absent, no statements are run and only the log records it.
                FileManager.WriteToFileAppend(Path.Combine(ConfigFileManager.LogFilePath, "DBLog.txt"), "数据库拷贝失败");
                return true;
            }
            //首先备份数据库文件
            if (File.Exists(personalDbFolder + "DB.bak"))
            {
                // The old backup is removed first because File.Copy without overwrite throws when
                // the target already exists.
                File.Delete(personalDbFolder + "DB.bak");
            }
            File.Copy(personalDbFolder + "DB.SQLite", personalDbFolder + "DB.bak");
            //按顺序列出所有已知数据库变更sql
            List<String> did = new List<String>();
            // Each statement adds one column; on a database that already has it SQLite raises an
            // error, which the loop logs before moving to the next statement.
            did.Add("alter table nova_widgetContainer add DuritionType INT(1);");
            did.Add("alter table nova_screenproto add ProductName TEXT;");
            did.Add("alter table nova_screenproto add FunctionConfig TEXT;");

            DapperData<Object> data = new DapperData<Object>();
            foreach (String sql in did)
            {
                try
                {
                    data.ExcuteCommand(sql);
                }
                catch (Exception exp)
                {
                    FileManager.WriteToFileAppend(Path.Combine(ConfigFileManager.LogFilePath, "DBLog.txt"),
                        "数据库SQL执行异常:" + exp.Message + ";sql:" + sql);
                    continue;
                }
            }
            return true;
        }

        /// <summary>
        /// 数据库升级功能
        /// </summary>
        public static bool Upgrade()
        {
            string saveFolder = Path.Combine(ConfigFileManager.LogFilePath, "DBLog.txt");
            //数据库升级脚本位置
            string dbInfoForWins = System.Windows.Forms.Application.StartupPath + "\\db";
            // Without the script folder no upgrade is attempted, false is returned and the
            // recorded version stays unchanged.
            if (Directory.Exists(dbInfoForWins) == false)
            {
                return false;
            }

            //获取用户当前使用的数据库版本
            string userDBVersion = ConfigFileManager.GetValueByKey("DatabaseVersion", 0);
            //获取当前数据库文件的版本
            string appDBVersion = ConfigurationManager.AppSettings["DatabaseVersion"];

            String personalDbFolder = ConfigFileManager.GetValueByKey("PersonalFolder", 0) + "\\";

            // With no user database there is nothing to migrate, so the application version is
            // stored as current and later runs start from it.
            if (!File.Exists(personalDbFolder + "DB.SQLite"))
            {
                ConfigFileManager.SetKeyAndValue("DatabaseVersion", ConfigurationManager.AppSettings["DatabaseVersion"], 0);
                return true;
            }
            //首先备份数据库文件
            if (File.Exists(personalDbFolder + "DB.bak"))
            {
                File.Delete(personalDbFolder + "DB.bak");
            }
            File.Copy(personalDbFolder + "DB.SQLite", personalDbFolder + "DB.bak");

            //执行数据库升级
            DatabaseVersionDictionary verDict = new DatabaseVersionDictionary();
            Int32 userDBVersinIndex = 0;
            Int32 appDBVersinIndex;
            try
            {
                // An unknown or empty recorded version falls back to index 0, so every script
                // after the first version is run.
                userDBVersinIndex = verDict.VersionToIndexDictionary[userDBVersion];
            }
            catch (Exception exp)
            {
                FileManager.WriteToFileAppend(saveFolder.ToString(), "读取数据库版本信息异常:" + exp.Message + ";userDBVersion:" + userDBVersion);
                userDBVersinIndex = 0;
            }
            // The application version gets no such fallback: it must be listed in VersionArray, or
            // the indexer throws and Upgrade exits before the version is recorded.
            appDBVersinIndex = verDict.VersionToIndexDictionary[appDBVersion];
            // Example: user V1.2.0.S2 is index 3 and application V1.2.0.S3.M1 is index 5, so i
            // runs 4 and 5, executing V1.2.0.S3.sql then V1.2.0.S3.M1.sql.
            for (Int32 i = userDBVersinIndex + 1; i < (appDBVersinIndex + 1); i++)
            {
                string versionName = verDict.VersionArray[i];
                //执行sql脚本
                string sqlContentFile = dbInfoForWins + "\\" + versionName + ".sql";
                // A version with no script file is skipped without logging; a failing script is
                // logged and the loop moves on to the next version.
                if (File.Exists(sqlContentFile))
                {
                    String sql = ReadTxtFile(sqlContentFile);
                    DapperData<Object> data = new DapperData<object>();
                    try
                    {
                        data.ExcuteCommand(sql);
                    }
                    catch (Exception exp)
                    {
                        FileManager.WriteToFileAppend(saveFolder.ToString(), "数据库SQL执行异常:" + exp.Message + ";sql:" + sqlContentFile);
                        continue;
                    }
                }
            }
            // The application version is stored even if some scripts failed, so those scripts are
            // not run again on the next start.
            ConfigFileManager.SetKeyAndValue("DatabaseVersion", ConfigurationManager.AppSettings["DatabaseVersion"], 0);
            return true;
        }

        /// <summary>
        /// Returns the file's lines joined into one string that starts with a line break; a file
        /// with no lines gives an empty string.
        /// </summary>
        private static String ReadTxtFile(String dir)
        {
            String[] textLine = File.ReadAllLines(dir);
            String ret = "";
            for (int i = 0; i < textLine.Length; i++)
            {
                // Lines are joined with line breaks, so a line comment in a script ends at its
                // own line.
                ret = ret + "\n" + textLine[i];
            }
            return ret;
        }
    }
}
