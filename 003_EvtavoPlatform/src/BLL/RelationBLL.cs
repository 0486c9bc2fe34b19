/*
 * Finds rows of T that reference another record. GetModelList inspects the passed object's Guid
 * properties by reflection, takes a non-empty one other than uuid, and asks BLLGeneral<T> for rows
 * where that column equals the Guid written as a hex literal.
 */
using Evtavo.Platform.DAL;
using System;
using System.Collections.Generic;

namespace Evtavo.Platform.BLL
{
    public class RelationBLL<T> where T : class
    {
        static RelationBLL<T> _instance;
        static BLLGeneral<T> relationBLL;

        static System.Reflection.PropertyInfo[] info;

        RelationBLL()
        {
        }

        public static RelationBLL<T> GetInstance(string tableName = null)
        {
            if (_instance == null)
            {
                Type myType = typeof(T);
                info = myType.GetProperties();
                relationBLL = BLLGeneral<T>.GetInstance();
                _instance = new RelationBLL<T>();
            }
            return _instance;
        }


        #region 查询操作

        public List<T> GetModelList(T t)
        {
            string proName = null;
            string proUuid = null;
            foreach (var item in info)
            {
                if (item.PropertyType.Name == "Guid")
                {
                    Guid ldr = (Guid)item.GetValue(t);
                    if (ldr != default(Guid) && item.Name != "uuid")
                    {
                        proName = item.Name;
                        Guid ldr1 = (Guid)item.GetValue(t);
                        // The hex follows Guid.ToByteArray order, so
                        // 00000001-0000-0000-0000-000000000000 becomes
                        // 01000000000000000000000000000000; if several Guid properties qualify,
                        // the last one visited wins.
                        proUuid = BitConverter.ToString(ldr1.ToByteArray()).Replace("-", string.Empty);
                    }

                }
            }
            return relationBLL.GetModelList(proName + " = x'" + proUuid + "'");
        }

        #endregion
    }
}
