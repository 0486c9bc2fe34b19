/*
 * Keeps relation rows unique per key by deleting before inserting. Each closed type T has its own
 * singleton, and its first GetInstance call reads T's public properties by reflection and fetches
 * the data-access singletons. Add and AddList find the property named proName, read its Guid,
 * delete existing rows with that Guid in that column and then insert. The Playlist2Scene methods
 * apply the same delete-then-write pattern to Relation_playlist2scene.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Evtavo.Platform.Source.DBModel;
namespace Evtavo.Platform.BLL.RelationBLL
{
    /// <summary>
    /// 关系表通用类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class RelationGeneralBLL<T> where T : class
    {
        static RelationBLL<Relation_playlist2scene> Relation_playlist2sceneBLL;
        static RelationBLL<Relation_scene2page> Relation_scene2pageBLL;
        static BLLGeneral<Evtavo.Platform.Source.DBModel.Page> PageBLL;

        /// <summary>
        /// Static fields in a generic class exist once per T, so RelationGeneralBLL&lt;A&gt; and
        /// RelationGeneralBLL&lt;B&gt; each have their own instance, info array and bllGeneral.
        /// </summary>
        static RelationGeneralBLL<T> _instance;
        static BLLGeneral<Evtavo.Platform.Source.DBModel.Scene> SceneBLL;
        static BLLGeneral<T> bllGeneral;
        /// <summary>
        /// T's public properties, read once in GetInstance; Add and AddList look up the key
        /// property here by name.
        /// </summary>
        static PropertyInfo[] info;

        private RelationGeneralBLL()
        {
        }

        /// <summary>
        /// 单例模式
        /// </summary>
        /// <returns></returns>
        public static RelationGeneralBLL<T> GetInstance(string tableName = null)
        {
            if (_instance == null)
            {
                Type t = typeof(T);
                info = t.GetProperties();
                Relation_playlist2sceneBLL = RelationBLL<Relation_playlist2scene>.GetInstance();
                SceneBLL = BLLGeneral<Scene>.GetInstance();
                Relation_scene2pageBLL = RelationBLL<Relation_scene2page>.GetInstance();
                PageBLL = BLLGeneral<Page>.GetInstance();
                bllGeneral = BLLGeneral<T>.GetInstance();
                _instance = new RelationGeneralBLL<T>();
            }
            return _instance;
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="t"></param>
        /// <param name="proName">外键名字</param>
        /// <returns></returns>
        public int Add(T t, string proName)
        {
            Guid gid = new Guid();
            // If no property is named proName, gid stays Guid.Empty and Add returns -1 without
            // writing. The unboxing cast throws when the property value is not a Guid.
            foreach (var item in info)
            {
                if (item.Name == proName)
                {
                    gid = (Guid)item.GetValue(t);
                }
            }
            if (gid != new Guid())
            {
                // Replace semantics: with proName playlistuuid and value G, every row whose
                // playlistuuid is G is removed first, so afterwards t is the only row for G.
                if (bllGeneral.IsExistedByGuid(gid, proName))
                {
                    bllGeneral.DeleteByGuid(gid, proName);
                }
            }
            else
            {
                return -1;
            }
            return bllGeneral.Add(t);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="listt"></param>
        /// <returns></returns>
        public int AddList(List<T> listt, string proName)
        {
            if (listt != null)
            {
                if (listt.Count > 0)
                {
                    Guid gid = new Guid();
                    foreach (var item in info)
                    {
                        if (item.Name == proName)
                        {
                            // Only the first element's key is read. All rows for that key are
                            // deleted and the whole list is inserted, so the items are expected to
                            // share one key value. A null or empty list returns -1.
                            gid = (Guid)item.GetValue(listt[0]);
                        }
                    }
                    if (gid != new Guid())
                    {
                        if (bllGeneral.IsExistedByGuid(gid, proName))
                        {
                            bllGeneral.DeleteByGuid(gid, proName);
                        }
                        return bllGeneral.AddList(listt);
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="RModelps">Play列表与场景关系表</param>
        /// <returns></returns>
        public int AddPlaylist2Scene(Relation_playlist2scene RModelps)
        {
            if (BLLGeneral<Relation_playlist2scene>.GetInstance().IsExistedByGuid(RModelps.playlistuuid, "playlistuuid"))
            {
                BLLGeneral<Relation_playlist2scene>.GetInstance().DeleteByGuid(RModelps.playlistuuid, "playlistuuid");
            }
            return BLLGeneral<Relation_playlist2scene>.GetInstance().Add(RModelps);
        }

        /// <summary>
        /// 根据Guid删除
        /// </summary>
        /// <param name="gid"></param>
        /// <returns></returns>
        public int DeletePlaylist2Scene(Guid gid)
        {
            return BLLGeneral<Relation_playlist2scene>.GetInstance().DeleteByGuid(gid, "playlistuuid");
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="RModelps">Play列表与场景关系表</param>
        /// <returns></returns>
        public int UpdatePlaylist2Scene(Relation_playlist2scene RModelps)
        {
            if (IsExistedByGuid(RModelps.playlistuuid))
            {
                // A delete count of zero or less stops with -1 before Update is called.
                if (DeletePlaylist2Scene(RModelps.playlistuuid) <= 0)
                {
                    return -1;
                }
            }
            return BLLGeneral<Relation_playlist2scene>.GetInstance().Update(RModelps);
        }

        /// <summary>
        /// 添加列表
        /// </summary>
        /// <param name="RModelpsList"></param>
        /// <returns></returns>
        public int AddPlaylist2sceneItems(List<Relation_playlist2scene> RModelpsList)
        {
            // Each item replaces the rows for its own playlistuuid, so with two items for the same
            // playlistuuid the second deletes the first one just added. The loop stops with -1 at
            // the first failed delete or add, leaving earlier items written. An empty list returns
            // 1.
            foreach (var item in RModelpsList)
            {
                if (IsExistedByGuid(item.playlistuuid, "playlistuuid"))
                {
                    if (DeletePlaylist2Scene(item.playlistuuid) <= 0)
                    {
                        return -1;
                    }
                }
                if (BLLGeneral<Relation_playlist2scene>.GetInstance().Add(item) < 1)
                {
                    return -1;
                }
            }
            return 1;
        }

        /// <summary>
        /// 通过guid判断是否存在
        /// </summary>
        /// <param name="gid"></param>
        /// <returns></returns>
        public bool IsExistedByGuid(Guid gid, string proName = "uuid")
        {
            // The lookup always targets Relation_playlist2scene, whatever T is, in the column
            // given by proName, which defaults to uuid.
            return BLLGeneral<Relation_playlist2scene>.GetInstance().IsExistedByGuid(gid, proName);
        }
    }
}
