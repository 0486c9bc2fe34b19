/*
 * Chooses the SQLite file used through DapperExtensions and hands out a cached IDatabase for it.
 * GetInstance creates the single SqlBaseFixture. On the first call without a path, copyDBFile
 * makes sure DB.SQLite exists in the config folder, creating or copying it, and points the stored
 * path there. That path is static and shared, so GetInstance and FlushConnectString both change
 * which file later GetSqliteDatabase calls open. GetSqliteDatabase keeps one Database per path in
 * dicDatabase and also stores the last one it built in the static Db field.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Data;
using System.Data.SQLite;
using DapperExtensions;
using DapperExtensions.Mapper;
using DapperExtensions.Sql;
using Evtavo.Platform.Global;
using System.Windows.Forms;


namespace Evtavo.Platform.Model.Dal.DapperExtensionsHelper
{
    public class SqlBaseFixture
    {
        protected static IDatabase Db;
        
        private Dictionary<string, IDatabase> dicDatabase = new Dictionary<string, IDatabase>();
        static SqlBaseFixture _instance;

        private SqlBaseFixture()
        {
            
        }

        private static string _dataBaseFilePath { get; set; }
        /// <summary>
        /// Every call overwrites the stored path with its argument. A later call without one
        /// therefore resets it to ConfigPath\DB.SQLite, even after FlushConnectString chose another
        /// file.
        /// </summary>
        public static SqlBaseFixture GetInstance(string dataBaseFilePath = null)
        {
            _dataBaseFilePath = dataBaseFilePath;

            if (_instance == null)
            {
                _instance = new SqlBaseFixture();
                // The copy check runs only on the very first call, and only when that call gives
                // no path.
                if(dataBaseFilePath == null)
                {
                    copyDBFile();
                }

            }
            if (string.IsNullOrWhiteSpace(_dataBaseFilePath))
            {
                _dataBaseFilePath = ConfigFileManager.ConfigPath + "\\DB.SQLite";
            }
            
            return _instance;
        }
        /// <summary>
        /// Passing the current path does nothing; for a new path, GetSqliteDatabase later builds or
        /// reuses the Database cached under that exact string.
        /// </summary>
        public void FlushConnectString(string dataBaseFilePath)
        {
            if (_dataBaseFilePath != dataBaseFilePath)
            {
                _dataBaseFilePath = dataBaseFilePath;
                // A changed path runs the copy check, after which the given path is kept
                // as the connection target.
                copyDBFile();
                _dataBaseFilePath = dataBaseFilePath;
            }
        }
        private static void copyDBFile()
        {
            // With no database shipped beside the program either, it is created from the schema.
            if (!File.Exists(Application.StartupPath + "\\DB.SQLite"))
            {
                global::Evtavo.Platform.DAL.Helper.Db.CreateIfMissing(ConfigFileManager.ConfigPath + "\\DB.SQLite");
            }
            //如果应用程序的DB文件不存在
            if (!System.IO.File.Exists(ConfigFileManager.ConfigPath + "\\DB.SQLite"))
            {
                ConfigFileManager.CopyFile(Application.StartupPath + "\\DB.SQLite");
                //等待文件复制完成
                
                for (int i = 0; !File.Exists(ConfigFileManager.ConfigPath + "\\DB.SQLite") && i < 20; i++)
                {
                    System.Threading.Thread.Sleep(500);
                }
            }
            // DB文件存在，数据库连接地址指向该文件
            if (File.Exists(ConfigFileManager.ConfigPath + "\\DB.SQLite"))
            {
                _dataBaseFilePath = ConfigFileManager.ConfigPath + "\\DB.SQLite";
            }

            FileInfo fi = new FileInfo(_dataBaseFilePath);
            //如果文件为0kb，则删除
            if (fi.Length == 0)
            {
                fi.Delete();
            }
        }

        
   
        /// <summary>
        /// The cache is keyed by exact path text, so two spellings of one file yield two Database
        /// objects. Db is reassigned only when a new one is built, not when a cached one is
        /// returned.
        /// </summary>
        public IDatabase GetSqliteDatabase()
        {
            IDatabase database;
            if(dicDatabase.TryGetValue(_dataBaseFilePath,out database))
            {
                return database;
            }

            var conn = new SQLiteConnectionStringBuilder
            {
                DataSource = _dataBaseFilePath
            };
            conn.ToString();
            var connection = new SQLiteConnection(conn.ToString());
            if (connection.State == ConnectionState.Open)
            {
                connection.Open();
            }

            // SQL is generated in the SQLite dialect, with AutoClassMapper as the default mapper
            // for types that have no class map of their own.
            var generator = new SqlGeneratorImpl(new DapperExtensionsConfiguration(typeof(AutoClassMapper<>), new List<Assembly>(), new SqliteDialect()));

            Db = new Database(connection, generator);
            dicDatabase.Add(_dataBaseFilePath, Db);
            return Db;
        }
    
    }
}
