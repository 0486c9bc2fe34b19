/*
 * Business-layer facade for one entity type T. A lazily created single instance per closed generic
 * type forwards adds, reads, updates, deletes, counts and existence checks to a DALGeneral<T> held
 * in a static field. GetInstance must run before any instance method, because it is the only place
 * that creates the DAL object. The guards here cover only null or empty arguments and a -1 id;
 * everything else, including SQL where fragments, goes to the DAL unchanged.
 */
using Evtavo.Platform.DAL.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Evtavo.Platform.DAL;


namespace Evtavo.Platform.BLL
{
    public class BLLGeneral<T> where T : class
    {
        /// <summary>
        /// Static fields of a generic class are separate for each T, so BLLGeneral&lt;Foo&gt; and
        /// BLLGeneral&lt;Bar&gt; each keep their own DAL object and instance.
        /// </summary>
        static DALGeneral<T> DALgeneral;
        static BLLGeneral<T> _instance;

        BLLGeneral()
        {
        }

        /// <summary>
        /// tableName reaches the DAL only on the first call for a given T; later calls return the
        /// existing instance and the argument has no effect.
        /// </summary>
        public static BLLGeneral<T> GetInstance(string tableName = null)
        {
            if (_instance == null)
            {
                DALgeneral = DALGeneral<T>.GetInstance(tableName);
                _instance = new BLLGeneral<T>();
            }
            return _instance;
        }


        #region 增加操作

        /// <summary>
        /// Returns -1 without touching the DAL when the list is null or has zero items; otherwise
        /// the DAL's result is returned as is.
        /// </summary>
        public int AddList(List<T> modellist)
        {
            if (modellist == null || modellist.Count < 1)
            {
                return -1;
            }

            return DALgeneral.AddList(modellist);
        }

        public int Add(T model)
        {
            if (model == null)
            {
                return -1;
            }
            return DALgeneral.Add(model);
        }
        #endregion

        #region 查询操作

        public T GetModelByGuid(Guid gid, string proName = "uuid")
        {
            return DALgeneral.GetModelByGuid(gid, proName);
        }

        /// <summary>
        /// -1 is treated as no id and yields null (the default of a reference type) without a DAL
        /// call; other values, including 0 and other negatives, are looked up.
        /// </summary>
        public T GetModel(int id)
        {
            if (id == -1)
            {
                return default(T);
            }
            return DALgeneral.GetModel(id);
        }

        public T GetModel(string id, string proName = "id")
        {
            if (id == null)
            {
                return default(T);
            }
            return DALgeneral.GetModel(id, proName);
        }

        #endregion


        public int Update(T model)
        {
            if (model == null)
            {
                return -1;
            }

            return DALgeneral.Update(model);
        }

        public int UpdateByGuid(T model)
        {
            if (model == null)
            {
                return -1;
            }

            return DALgeneral.UpdateByGuid(model);
        }

        public int Update(T model, string field)
        {
            if (model == null)
            {
                return -1;
            }
            return DALgeneral.Update(model, field);
        }

        public int Delete(int id)
        {
            return DALgeneral.Delete(id);
        }

        public int DeleteByGuid(Guid gid, string proName = "uuid")
        {
            return DALgeneral.DeleteByGuid(gid, proName);
        }

        public List<T> GetModelList(string wheresql = null)
        {
            return DALgeneral.GetModelList(wheresql);
        }


        public List<T> GetQueryManyForPage(SelectBuilder DapperData, out int count)
        {
            return DALgeneral.GetQueryManyForPage(DapperData, out count);
        }

        /// <summary>
        /// 获取设备数量
        /// </summary>
        /// <param name="whereSql"></param>
        /// <returns></returns>
        public int GetCount(string whereSql = "")
        {
            return DALgeneral.GetCount(whereSql);
        }

        public int MaxOf(string field, string whereSql = "")
        {
            return DALgeneral.MaxOf(field, whereSql);
        }


        public bool IsExistedByGuid(Guid uuid, string proName = "uuid")
        {
            return DALgeneral.IsExistedByGuid(uuid, proName);
        }

        public bool IsExisted(string str, string proName = "id")
        {
            return DALgeneral.IsExisted(str, proName);
        }

    }
}
