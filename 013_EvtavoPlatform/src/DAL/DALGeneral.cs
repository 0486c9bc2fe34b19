/*
 * Gives each model type a data-access entry point that forwards to DapperData<T>. GetInstance
 * returns one shared DALGeneral<T> per model type and sets the table its calls go to. Each method
 * either passes the model through unchanged or first builds a WHERE fragment. The table name is
 * static per T, so the latest GetInstance call decides the table for every later call on that
 * type. Key lookups come in three forms: integer ids, quoted strings with doubled single quotes,
 * and Guids written as SQLite hex blob literals.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Dapper;
using Evtavo.Platform.DAL.Helper;
using Evtavo.Platform.Global;
using System.Windows.Forms;
using System.Windows;
using System.Runtime.CompilerServices;

namespace Evtavo.Platform.DAL
{
    public class DALGeneral<T> where T : class
    {
        /// <summary>
        /// Created on the first GetInstance and used by every method, so GetInstance must have run
        /// for this T before any other call.
        /// </summary>
        static DapperData<T> dapperData;
        /// <summary>
        /// Shared by all callers of this T. For example, GetInstance("nova_custom") followed by
        /// GetInstance() switches every later call back to the default name.
        /// </summary>
        private static string TableName;
        static DALGeneral<T> _instance;
        static string callerMemberName = null;
        static int callerLineNumber = 0;
        static string  callerFilePath = null;
        /// <summary>
        /// With no tableName, the table is "nova_" plus the lowercased type name; for a model class
        /// Widget that gives "nova_widget". Static fields are per closed generic type, so each T
        /// keeps its own instance and table.
        /// </summary>
        public static DALGeneral<T> GetInstance(string tableName = null, [CallerMemberName] string st = null,[CallerLineNumber] int st1= 0 ,[CallerFilePath] string st2= null)
        {

            if (tableName != null)
            {
                TableName = tableName;
               
            }
            else
            {
                string ModelName = typeof(T).Name.ToLower();
                TableName = "nova_" + ModelName;
            }

            if (_instance == null)
            {
                _instance = new DALGeneral<T>();
            }
            if (dapperData == null)
            {
                dapperData = DapperData<T>.GetInstance();
            }

            callerMemberName = st;
            callerLineNumber = st1;
            callerFilePath = st2;
            return _instance;
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside its quoted SQL literal; for example it's
        /// becomes it''s. Null stays null, and concatenating it produces an empty literal ''.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public int  AddList(List<T> modellist)
        {
            
                return dapperData.AddList(TableName, modellist);
            
        }
        public int Add(T model)
        {

            return dapperData.Add(TableName, model);
        }

        public int Update(T model)
        {
            
            return dapperData.Update(TableName, model);
            
        }

        public int Update(T model, string field)
        {
            
            return dapperData.Update(TableName, model, field);
            
        }

        public int UpdateBySn(T model)
        {
            return dapperData.UpdateBySn(TableName, model);
        }

        public int UpdateByGuid(T model)
        {
            return dapperData.UpdateByGuid(TableName, model);
        }
        public T GetModel(int id)
        {

            return dapperData.GetModel(TableName, string.Format(" id = {0}", id));
           
        }

        public T GetModel(string key, string proName = "id")
        {

            // The column name in proName is inserted as written and only the value is quoted. For
            // example, key "it's" with proName "name" gives name = 'it''s'.
            return dapperData.GetModel(TableName, proName+ " = '" + EscapeSqlText(key) +"'");
            
        }

        public T GetModelByGuid(Guid gid, string proName = "uuid")
        {
            // ToByteArray writes the first three Guid groups little-endian, so
            // 00112233-4455-6677-8899-aabbccddeeff becomes 33221100554477668899AABBCCDDEEFF. The
            // column must therefore hold the 16 bytes in that order as a blob.
            var guidStr = BitConverter.ToString(gid.ToByteArray()).Replace("-", string.Empty);

            return dapperData.GetModel(TableName, proName + " = x'" + guidStr + "'");

        }

        public bool IsExistedByGuid(Guid gid, string proName = "uuid")
        {
            var guidStr = BitConverter.ToString(gid.ToByteArray()).Replace("-", string.Empty);

            // IsExisted returns a count of matching rows; zero means absent.
            if (dapperData.IsExisted(TableName, proName + " = x'" + guidStr + "'") <= 0)
            {
                return false;
            }

            return true;
        }

        public bool IsExisted(string str, string proName = "id")
        {

            if (dapperData.IsExisted(TableName, proName + " = '" + EscapeSqlText(str) + "'") <= 0)
            {
                return false;
            }
            
            return true;
        }

        public bool Delete(string str, string proName = "id")
        {

            // Returns true when at least one row was removed; the int overload below returns the
            // raw row count instead.
            if (dapperData.Delete(TableName, proName + " = '" + EscapeSqlText(str) + "'", default(T)) <=0)
            {
                return false;
            }
           
            return true;
        }

        public int Delete(int id)
        {
           return dapperData.Delete(TableName, string.Format("id = {0}", id), default(T));
        }

        public int DeleteByGuid(Guid gid, string proName = "uuid")
        {
            var guidStr = BitConverter.ToString(gid.ToByteArray()).Replace("-", string.Empty);

            return dapperData.Delete(TableName, proName + " = x'" + guidStr + "'", default(T));
            
        }

        public List<T> GetModelList(string wheresql = null)
        {
            // A null or blank filter returns every row of the table.
            return dapperData.GetModelList(TableName, wheresql, default(T));
        }


        /// <summary>
        /// TableName is not used here; the table, clauses and paging all come from the
        /// SelectBuilder.
        /// </summary>
        public List<T> GetQueryManyForPage(SelectBuilder DapperData, out int count)
        {
            return dapperData.GetQueryManyForPage(DapperData, default(T), out count);
            
        }

        public int GetCount(string whereSql = "")
        {

            // whereSql must be non-null; an empty string counts the whole table.
            return dapperData.GetCount(TableName, default(T), whereSql);


        }

        public int MaxOf(string field, string whereSql = "")
        {
            // The field is double-quoted as a SQLite identifier, giving for example select
            // Max("Sn") from nova_widget.
            return dapperData.MaxOf(TableName, field, default(T), whereSql);
        }



    }
}
