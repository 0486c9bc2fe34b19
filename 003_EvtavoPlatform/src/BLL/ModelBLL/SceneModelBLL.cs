/*
 * Saves scenes together with the single page each one holds, and reads or deletes the scenes
 * attached to a playlist. Page work is delegated to PageModelBLL, while this class writes scene
 * rows and the scene-to-page relation that links each scene to model.page. Reading and deleting
 * start from playlist-to-scene relation rows, and deletion cascades through
 * PageModelBLL.DeleteBySceneGuid. Write methods return 1 on success and -1 at the first failing
 * step.
 */
using log4net;
using Newtonsoft.Json;
using Evtavo.Platform.BLL;
using Evtavo.Platform.DAL.Player;
using Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess;
using Evtavo.Platform.Source.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evtavo.Platform.BLL.ModelBLL
{
    public class SceneModelBLL
    {
        /// <summary>
        /// These static references are set only in the first GetInstance call; this one holds the
        /// same singleton that PageModelBLL.GetInstance returns elsewhere in this class.
        /// </summary>
        static PageModelBLL pageModelBLL;
        #region 单例
        private static SceneModelBLL _instance = null;
        SceneDataAccess _sceneDataAccess = new SceneDataAccess();
        Relation_scene2pageAccess _relation_scene2pageAccess = new Relation_scene2pageAccess();
        static Relation_playlist2sceneDataAccess _relation_playlist2sceneDataAccess;
        private SceneModelBLL()
        {

        }

        public static SceneModelBLL GetInstance(string tableName = null)
        {
            if (_instance == null)
            {
                pageModelBLL = PageModelBLL.GetInstance();
                _instance = new SceneModelBLL();
                _relation_playlist2sceneDataAccess = new Relation_playlist2sceneDataAccess();
            }

            return _instance;
        }
        #endregion

        /// <summary>
        /// A scene row with the same uuid sends the model to Update; no row, or a null Select
        /// result, sends it to Add.
        /// </summary>
        public int AddOrUpdate(SceneData model)
        {
            if ((_sceneDataAccess.Select(x => x.uuid == model.uuid)?.Count() ?? 0) > 0)
            {
                return Update(model);
            }
            else
            {
                return Add(model);
            }
        }
        /// <summary>
        /// The order is scene row, then page upsert, then relation row, because the relation needs
        /// both uuids; a null model.page makes the page step return -1 after the scene row is
        /// already written.
        /// </summary>
        public int Add(SceneData model)
        {
            var scene = new Source.DBModel.Scene(model);
            if (_sceneDataAccess.Insert(scene) == null)
            {
                return -1;
            }
            else
            {
                if (pageModelBLL.AddOrUpdate(model.page) < 0)
                {
                    return -1;
                }
                else
                {
                    Source.DBModel.Relation_scene2page relation_scene2page = new Source.DBModel.Relation_scene2page()
                    {
                        sceneuuid = scene.uuid,
                        pageuuid = model.page.uuid
                    };
                    if (_relation_scene2pageAccess.Insert(relation_scene2page) == null)
                    {
                        return -1;

                    }
                    return 1;
                }
            }
        }
        public int Update(SceneData model)
        {
            var scene=new Source.DBModel.Scene(model);
            if (!_sceneDataAccess.Update(scene))
            {
                return -1;
            }
            else
            {
                // Old scene-to-page links are dropped before relinking, so the scene ends up
                // pointing only at model.page; previously linked page rows are not deleted here.
                _relation_scene2pageAccess.Delete(x => x.sceneuuid == scene.uuid);
                if (pageModelBLL.AddOrUpdate(model.page) < 0)
                {
                    return -1;
                }
                else
                {
                    Source.DBModel.Relation_scene2page relation_scene2page = new Source.DBModel.Relation_scene2page()
                    {
                        sceneuuid = scene.uuid,
                        pageuuid = model.page.uuid
                    };
                    if (_relation_scene2pageAccess.Insert(relation_scene2page) == null)
                    {
                        return -1;

                    }
                    return 1;
                }
            }
        }

        /// <summary>
        /// Scenes whose row is missing are skipped; each kept scene gets its page from
        /// PageModelBLL.GetModelBySceneGuid, which returns null when no page is linked.
        /// </summary>
        public List<SceneData> GetModelListByPlaylistGuid(Guid uuid)
        {
            List<SceneData> models = new List<SceneData>();
            var relationModelList = new List<Source.DBModel.Relation_playlist2scene>();
            relationModelList = _relation_playlist2sceneDataAccess.Select(x => x.playlistuuid == uuid).ToList();
            foreach (var itemRelation in relationModelList)
            {
                var temp = _sceneDataAccess.Select(x => x.uuid == itemRelation.sceneuuid)?.FirstOrDefault();
                if (temp==null)
                {
                    continue;
                }
                var model = new SceneData(temp);
                model.page = PageModelBLL.GetInstance().GetModelBySceneGuid(itemRelation.sceneuuid);
                
                models.Add(model);
            }
            return models;
        }
        /// <summary>
        /// Reads the playlist's relation rows, deletes them, then deletes each still-existing scene
        /// together with its pages.
        /// </summary>
        public int DeleteByPlaylistGuid(Guid guid)
        {
            var relationModelList = new List<Source.DBModel.Relation_playlist2scene>();
            relationModelList = _relation_playlist2sceneDataAccess.Select(x => x.playlistuuid == guid).ToList();
            _relation_playlist2sceneDataAccess.Delete(x => x.playlistuuid == guid);
            // A playlist with no scenes counts as deleted and returns 1.
            if (relationModelList == null || relationModelList.Count < 1)
            {
                return 1;
            }
            foreach (var item in relationModelList)
            {
                if (_sceneDataAccess.Select(x => x.uuid == item.sceneuuid)?.Count() > 0)
                {
                    // Pages are removed through PageModelBLL before the scene row; a page result
                    // below 1 or a failed scene delete returns -1.
                    if (PageModelBLL.GetInstance().DeleteBySceneGuid(item.sceneuuid) < 1 | !_sceneDataAccess.Delete(x => x.uuid == item.sceneuuid))
                    {
                        return -1;
                    }
                }
            }
            return 1;
        }
    }
}
