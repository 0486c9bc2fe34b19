using System.Data.SQLite;
using System.IO;
using Evtavo.Platform.Global;

namespace Evtavo.Platform.DAL.Helper
{
    /// <summary>
    /// The local database DapperData works on: ConfigPath\DB.SQLite, the file SqlBaseFixture opens.
    /// Every Context() is a new closed connection that the caller disposes.
    /// </summary>
    public class Db
    {
        static Db _instance;

        public static Db GetInstance()
        {
            if (_instance == null)
            {
                _instance = new Db();
            }
            return _instance;
        }

        public string DataBaseFilePath
        {
            get { return ConfigFileManager.ConfigPath + "\\DB.SQLite"; }
        }

        public SQLiteConnection Context()
        {
            CreateIfMissing(DataBaseFilePath);
            return new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = DataBaseFilePath }.ToString());
        }

        /// <summary>
        /// A missing or empty (0 KB) database file is created from the schema shipped in the
        /// library (DB.sql).
        /// </summary>
        public static void CreateIfMissing(string dataBaseFilePath)
        {
            // The callers write paths with backslashes; on Mono they become the local separator.
            FileInfo fi = new FileInfo(dataBaseFilePath.Replace('\\', Path.DirectorySeparatorChar));
            if (fi.Exists && fi.Length > 0)
            {
                return;
            }
            string schema;
            using (var stream = typeof(Db).Assembly.GetManifestResourceStream("Evtavo.Platform.DAL.Helper.DB.sql"))
            using (var reader = new StreamReader(stream))
            {
                schema = reader.ReadToEnd();
            }
            Directory.CreateDirectory(fi.DirectoryName);
            using (var connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = fi.FullName }.ToString()))
            {
                connection.Open();
                using (var command = new SQLiteCommand(schema, connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// SELECT of one page. WhereSql, GroupBy, Having and OrderBy are bare clauses (no keyword);
        /// pages count from 1; PagingItemsPerPage 0 means no paging.
        /// </summary>
        public string GetSqlForSelectBuilder(SelectBuilder builder)
        {
            string sql = GetSqlWithoutPaging(builder);
            if (!string.IsNullOrWhiteSpace(builder.OrderBy))
            {
                sql += " ORDER BY " + builder.OrderBy;
            }
            if (builder.PagingItemsPerPage > 0)
            {
                int page = builder.PagingCurrentPage < 1 ? 1 : builder.PagingCurrentPage;
                sql += " LIMIT " + builder.PagingItemsPerPage + " OFFSET " + (page - 1) * builder.PagingItemsPerPage;
            }
            return sql;
        }

        /// <summary>
        /// Count of all rows the builder selects, over every page.
        /// </summary>
        public string GetSqlForTotalBuilder(SelectBuilder builder)
        {
            return "SELECT COUNT(*) FROM (" + GetSqlWithoutPaging(builder) + ")";
        }

        private static string GetSqlWithoutPaging(SelectBuilder builder)
        {
            string sql = "SELECT " + (string.IsNullOrWhiteSpace(builder.Select) ? "*" : builder.Select) + " FROM " + builder.From;
            if (!string.IsNullOrWhiteSpace(builder.WhereSql))
            {
                sql += " WHERE " + builder.WhereSql;
            }
            if (!string.IsNullOrWhiteSpace(builder.GroupBy))
            {
                sql += " GROUP BY " + builder.GroupBy;
            }
            if (!string.IsNullOrWhiteSpace(builder.Having))
            {
                sql += " HAVING " + builder.Having;
            }
            return sql;
        }
    }
}
