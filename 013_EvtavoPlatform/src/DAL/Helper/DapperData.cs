/*
 * Generates and runs SQL for any model type T against SQLite connections obtained from Db,
 * treating T's public property names as column names. One shared DapperData<T> per T reads the
 * property list once, and that list feeds every INSERT and UPDATE column list. Dapper binds the
 * model itself as the parameter object, so each @Name placeholder takes that property's value.
 * Table names and WHERE fragments arrive as finished text from callers such as DALGeneral and are
 * concatenated in. Each method accepts an optional connection and transaction, falling back to
 * Db.GetInstance().Context(), and most dispose the connection before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SQLite;
using System.Reflection;
using Dapper;
using Evtavo.Platform.ViewModel;
using Evtavo.Platform.DAL;

namespace Evtavo.Platform.DAL.Helper
{
    public class DapperData<T> where T : class
    {
        static DapperData<T> _instance;
        /// <summary>
        /// Filled by the first GetInstance for this T; each closed generic type keeps its own copy.
        /// </summary>
        static PropertyInfo[] info = null;
        /// <summary>
        /// Taken only by ExcuteCommand, so it serializes those calls on the shared instance and no
        /// other method.
        /// </summary>
        object locker = new object();

        /// <summary>
        /// The property list is read before the instance is created, so any instance obtained here
        /// already has its columns available.
        /// </summary>
        public static DapperData<T> GetInstance()
        {
            if (_instance == null)
            {
                info = typeof(T).GetProperties();
                _instance = new DapperData<T>();


            }
            return _instance;
        }
        /// <summary>
        /// Runs caller-supplied SQL with no parameters and returns the affected row count; the
        /// catch rethrows the exception unchanged.
        /// </summary>
        public int ExcuteCommand(string sqlCommand)
        {
            try
            {
                lock (locker)
                {
                    return Db.GetInstance().Context().Execute(sqlCommand);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        public int Add(string tableName, T model, SQLiteConnection context = null, IDbTransaction transaction = null)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();
            StringBuilder builder3 = new StringBuilder();
            string str;
            PropertyInfo[] pis = info;

            // A property named id in any letter case is left out, so SQLite assigns that value
            // itself.
            foreach (var pi in pis)
            {
                if (pi.Name.ToLower() != "id")
                {
                    builder2.Append(pi.Name + ",");
                    builder3.Append("@" + pi.Name + ",");
                }
            }

            builder.Append("insert into " + tableName + "(");

            // Remove drops the trailing comma. T therefore needs at least one non-id property,
            // since otherwise Remove(-1) throws ArgumentOutOfRangeException.
            builder.Append(builder2.ToString().Remove(builder2.Length - 1));
            builder.Append(")");
            builder.Append(" values (");
            builder.Append(builder3.ToString().Remove(builder3.Length - 1));
            builder.Append(")");
            // The trailing select makes ExecuteScalar return the rowid of the row this connection
            // just inserted.
            builder.Append(";select LAST_INSERT_ROWID()");
            str = builder.ToString();
            if (context == null)
            {
                context = Db.GetInstance().Context();

            }
            // A connection passed in by the caller is disposed here too, so it cannot serve a
            // later call.
            using (context)
            {
                try
                {
                    int result = Convert.ToInt32(context.ExecuteScalar(str, model, transaction));

                    return result;

                }
                catch (Exception)
                {
                    throw;
                }

            }
        }

        /// <summary>
        /// Appends a TEXT column named ColunmName to the table; both names are inserted as raw
        /// text.
        /// </summary>
        public int AddColunm(string tableName, string ColunmName, SQLiteConnection context = null, IDbTransaction transaction = null)
        {
            if (context == null)
            {
                context = Db.GetInstance().Context();

            }
            using (context)
            {
                string str = "";
                str = "alter table " + tableName + " add " + ColunmName + " TEXT";

                return Convert.ToInt32(context.ExecuteScalar(str, transaction));
            }
        }

        /// <summary>
        /// Inserts every model with the same statement as Add inside one transaction, then commits
        /// and returns 1. Any exception inside the try rolls back and returns -1 without
        /// rethrowing. An empty list commits nothing and still returns 1.
        /// </summary>
        public int AddList(string tableName, List<T> Listmodel, SQLiteConnection context = null, IDbTransaction transaction = null)
        {
            if (context == null)
            {
                context = Db.GetInstance().Context();
            }
            // Open and BeginTransaction run before the try, so a failure here propagates instead
            // of returning -1. A passed-in connection must therefore still be closed.
            context.Open();
            transaction = context.BeginTransaction();
            try
            {
                foreach (var model in Listmodel)
                {
                    StringBuilder builder = new StringBuilder();
                    StringBuilder builder2 = new StringBuilder();
                    StringBuilder builder3 = new StringBuilder();
                    string str;
                    PropertyInfo[] pis = info;

                    foreach (var pi in pis)
                    {
                        if (pi.Name.ToLower() != "id")
                        {
                            builder2.Append(pi.Name + ",");
                            builder3.Append("@" + pi.Name + ",");
                        }
                    }
                    builder.Append("insert into " + tableName + "(");

                    builder.Append(builder2.ToString().Remove(builder2.Length - 1));
                    builder.Append(")");
                    builder.Append(" values (");
                    builder.Append(builder3.ToString().Remove(builder3.Length - 1));
                    builder.Append(")");
                    builder.Append(";select LAST_INSERT_ROWID()");
                    str = builder.ToString();


                    int result = Convert.ToInt32(context.ExecuteScalar(str, model, transaction));

                    if (result < 0)
                    {
                        transaction.Rollback();

                    }
                }
                transaction.Commit();
                return 1;

            }
            catch (Exception)
            {
                transaction.Rollback();
                return -1;
            }
            finally
            {
                // Closes and disposes the connection on every path, including one supplied by the
                // caller.
                context.Close();
                context.Dispose();
            }
        }

        /// <summary>
        /// Writes the model's properties to the row matched by its id and returns the number of
        /// rows changed, which is 0 when no row matches.
        /// </summary>
        public int Update(string tableName, T model, SQLiteConnection context = null, IDbTransaction transaction = null)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder builder3 = new StringBuilder();
            PropertyInfo[] pis = info;

            foreach (var pi in pis)
            {
                if (pi.Name.ToLower() != "id" || pi.Name.ToLower() != "uuid")
                {
                    builder3.Append(pi.Name + "=@" + pi.Name + ",");
                }
            }

            builder.Append("update " + tableName + " set ");
            builder.Append(builder3.ToString().Remove(builder3.Length - 1));
            builder.Append(" where id=@id");
            if (context == null)
            {
                context = Db.GetInstance().Context();
            }
            using (context)
            {
                int iRows = context.Execute(builder.ToString(), model, transaction);
                return iRows;
            }
        }

        public int Update(string tableName, T model, string field, SQLiteConnection context = null, IDbTransaction transaction = null)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder builder3 = new StringBuilder();
            foreach (var pi in info)
            {
                if (pi.Name.ToLower() != "id")
                {
                    builder3.Append(pi.Name + "=@" + pi.Name + ",");
                }
            }

            builder.Append("update " + tableName + " set ");
            builder.Append(builder3.ToString().Remove(builder3.Length - 1));
            builder.Append(" where " + field + "=@" + field + "");
            if (context == null)
            {
                context = Db.GetInstance().Context();
            }

            return context.Execute(builder.ToString(), model, transaction);

        }

        /// <summary>
        /// Same statement shape as the field overload with the match column fixed to Sn.
        /// </summary>
        public int UpdateBySn(string tableName, T model, SQLiteConnection context = null, IDbTransaction transaction = null)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder builder3 = new StringBuilder();
            foreach (var pi in info)
            {
                if (pi.Name.ToLower() != "id")
                {
                    builder3.Append(pi.Name + "=@" + pi.Name + ",");
                }
            }

            builder.Append("update " + tableName + " set ");
            builder.Append(builder3.ToString().Remove(builder3.Length - 1));
            builder.Append(" where Sn=@Sn");

            if (context == null)
            {
                context = Db.GetInstance().Context();
            }

            return context.Execute(builder.ToString(), model, transaction);

        }

        /// <summary>
        /// Matches the row by the model's uuid property; the other columns except id are
        /// overwritten.
        /// </summary>
        public int UpdateByGuid(string tableName, T model, SQLiteConnection context = null, IDbTransaction transaction = null)
        {
            if (context == null)
            {
                context = Db.GetInstance().Context();
            }
            using (context)
            {
                StringBuilder builder = new StringBuilder();
                StringBuilder builder3 = new StringBuilder();
                foreach (var pi in info)
                {
                    if (pi.Name.ToLower() != "id")
                    {
                        builder3.Append(pi.Name + "=@" + pi.Name + ",");
                    }
                }

                builder.Append("update " + tableName + " set ");
                builder.Append(builder3.ToString().Remove(builder3.Length - 1));
                builder.Append(" where uuid=@uuid");

                int iRows = context.Execute(builder.ToString(), model, transaction);
                return iRows;
            }
           
        }

        public List<T> GetQueryManyForPage(SelectBuilder DapperData, T model, out int count, SQLiteConnection context = null, IDbTransaction transaction = null)
        {
            if (context == null)
            {
                context = Db.GetInstance().Context();
            }
            using (context)
            {
                string sql = Db.GetInstance().GetSqlForSelectBuilder(DapperData);
                string countSql = Db.GetInstance().GetSqlForTotalBuilder(DapperData);



                List<T> list = context.Query<T>(sql, model, transaction).ToList();

                count = Convert.ToInt32(context.ExecuteScalar(countSql, model, transaction));

                return list;
            }
            
        }

        /// <summary>
        /// whereSql must be non-null; an empty string produces select count(*) from the table with
        /// no filter.
        /// </summary>
        public int GetCount(string tableName, T model, string whereSql = "", SQLiteConnection context = null, IDbTransaction transaction = null)
        {
            if (context == null)
            {
                context = Db.GetInstance().Context();
            }
            using (context)
            {
                string sql = "";


                sql = "select count(*)";

                sql += " from " + tableName;
                if (whereSql.Length > 0)
                {
                    sql += " where " + whereSql;
                }

                return Convert.ToInt32(context.ExecuteScalar(sql, model, transaction));
            }


        }

        /// <summary>
        /// The maximum is converted to int, so the field should hold integer values.
        /// </summary>
        public int MaxOf(string tableName, string field, T model, string whereSql = "", SQLiteConnection context = null, IDbTransaction transaction = null)
        {
            if (context == null)
            {
                context = Db.GetInstance().Context();
            }
            using (context)
            {
                string sql = "";


                sql += "select Max(\"" + field + "\")";

                sql += " from " + tableName;
                if (whereSql.Length > 0)
                {
                    sql += " where " + whereSql;
                }

                return Convert.ToInt32(context.ExecuteScalar(sql, model, transaction));
            }


        }

        /// <summary>
        /// wheresql must be non-empty, since otherwise the statement ends in a bare WHERE that
        /// SQLite rejects. Returns the number of rows deleted.
        /// </summary>
        public int Delete(string tablename, string wheresql, T model, SQLiteConnection context = null, IDbTransaction transaction = null)
        {
            if (context == null)
            {
                context = Db.GetInstance().Context();

            }
            using (context)
            {
                string sql = "DELETE FROM  " + tablename + "  WHERE " + wheresql + "";
                return context.Execute(sql, model, transaction);
            }
        }
        public int IsExisted(string tablename, string wheresql, SQLiteConnection context = null, IDbTransaction transaction = null)
        {

            if (context == null)
            {
                context = Db.GetInstance().Context();
            }
            using (context)
            {
                // LIMIT applies to the single result row, not to the rows being counted, so the
                // value is the full match count; callers only test it against zero.
                string sql = "SELECT count(*) FROM " + tablename + " WHERE " + wheresql + " LIMIT 0,1";

                return Convert.ToInt32(context.ExecuteScalar(sql, null, transaction));
            }

        }
        public T GetModel(string tablename, string wheresql, T model = null, SQLiteConnection context = null, IDbTransaction transaction = null)
        {
            if (context == null)
            {
                context = Db.GetInstance().Context();
            }
            using (context)
            {
                string sql = "SELECT  * FROM " + tablename + " WHERE " + wheresql + "  LIMIT 0,1";

                // LIMIT 0,1 leaves at most one row, so SingleOrDefault cannot throw for duplicates
                // and returns null when nothing matches.
                return context.Query<T>(sql, model, transaction).SingleOrDefault();

            }
        }
        /// <summary>
        /// Runs the caller's complete SQL, with the model as the parameter source.
        /// </summary>
        public List<T> GetModelList(string query, T model, SQLiteConnection context = null, IDbTransaction transaction = null)
        {
            if (context == null)
            {
                context = Db.GetInstance().Context();
            }
            using (context)
            {
                return context.Query<T>(query, model, transaction).ToList();
            }
        }

        public List<T> GetModelList(string tablename, string wheresql, T model, SQLiteConnection context = null, IDbTransaction transaction = null)
        {
            if (context == null)
            {
                context = Db.GetInstance().Context();
            }
            using (context)
            {
                string sql;
                // A null or blank filter selects the whole table.
                if (!string.IsNullOrWhiteSpace(wheresql))
                {
                    sql = "SELECT  * FROM  " + tablename + " WHERE " + wheresql;
                }
                else
                {
                    sql = "SELECT  * FROM " + tablename;
                }
                return context.Query<T>(sql, model, transaction).ToList();
            }
        }
    }



    /// <summary>
    /// Holds the clause text and paging values that GetQueryManyForPage turns into SQL. Strings
    /// start empty and page numbers start at 0.
    /// </summary>
    public class SelectBuilder : ViewModelBase
    {
        private int pagingCurrentPage;
        public int PagingCurrentPage
        {
            get
            {
                return pagingCurrentPage;
            }
            set
            {
                // Assigning the current value again raises no PropertyChanged notification.
                if (pagingCurrentPage != value)
                {
                    pagingCurrentPage = value;
                    RaisePropertyChanged("PagingCurrentPage");
                }
            }
        }

        private int pagingItemsPerPage;
        public int PagingItemsPerPage
        {
            get
            {
                return pagingItemsPerPage;
            }
            set
            {
                if (pagingItemsPerPage != value)
                {
                    pagingItemsPerPage = value;
                    RaisePropertyChanged("PagingItemsPerPage");
                }
            }
        }

        private string _Having = "";
        public string Having
        {
            get
            {
                return _Having;
            }
            set
            {
                if (_Having != value)
                {
                    _Having = value;
                    RaisePropertyChanged("Having");
                }
            }
        }
        private string _GroupBy = "";
        public string GroupBy
        {
            get
            {
                return _GroupBy;
            }
            set
            {
                if (_GroupBy != value)
                {
                    _GroupBy = value;
                    RaisePropertyChanged("GroupBy");
                }
            }
        }
        private string _OrderBy = "";
        public string OrderBy
        {
            get
            {
                return _OrderBy;
            }
            set
            {
                if (_OrderBy != value)
                {
                    _OrderBy = value;
                    RaisePropertyChanged("OrderBy");
                }
            }
        }
        private string _From = "";
        public string From
        {
            get
            {
                return _From;
            }
            set
            {
                if (_From != value)
                {
                    _From = value;
                    RaisePropertyChanged("From");
                }
            }
        }

        private string _Select = "";
        public string Select
        {
            get
            {
                return _Select;
            }
            set
            {
                if (_Select != value)
                {
                    _Select = value;
                    RaisePropertyChanged("Select");
                }
            }
        }

        private string _WhereSql = "";
        public string WhereSql
        {
            get
            {
                return _WhereSql;
            }
            set
            {
                if (_WhereSql != value)
                {
                    _WhereSql = value;
                    RaisePropertyChanged("WhereSql");
                }
            }
        }
    }

  
}
