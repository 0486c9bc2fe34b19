/*
 * Stores and loads playlists in the database, converting between the view-side PlayListData, with
 * its nested scenes and widgets, and a Playlist table row plus playlist-to-scene relation rows.
 * Saves go through AddOrUpdate, Add, Update or UpdateByName: each writes the playlist row, passes
 * every scene to SceneModelBLL.AddOrUpdate, then links the playlist uuid to each scene uuid, and
 * updates also carry the playlist onto its schedules. Reads rebuild PlayListData from the row,
 * fill its scenes through SceneModelBLL and recompute OwnFileSize. The data-access objects are
 * static fields filled by GetInstance, so GetInstance must run before any instance method is used.
 * The saving methods return 1 on success, -1 on failure and -10 when another playlist already
 * holds the name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Evtavo.Platform.DAL;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Model.Bll.ModelBLL;
using Relation_playlist2sceneDataAccess = Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess.Relation_playlist2sceneDataAccess;
using Relation_schedule2playlistDataAccess = Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess.Relation_schedule2playlistDataAccess;
using Playlist = Evtavo.Platform.Source.DBModel.Playlist;
using PlaylistDataAccess = Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess.PlaylistDataAccess;
using System.Windows;
using System.Windows.Forms;
using Evtavo.Platform.Model.Bll.PlayListEditBLL;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Source.Data;
using ScheduleDataAccess = Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess.ScheduleDataAccess;

namespace Evtavo.Platform.BLL.ModelBLL
{
    /// <summary>
    /// 节目单数据操作封装：依附于 数据库访问
    /// 1.列表区 转 数据库节目单列表存取
    /// 2.节目区 转 数据库场景内容存取
    /// </summary>
    public class PlayListModelBLL
    {
        /// <summary>
        /// Generic table helper for Playlist, used by Add(Playlist), MaxOf and Delete(int); other
        /// methods fetch BLLGeneral&lt;Playlist&gt;.GetInstance() directly instead.
        /// </summary>
        private static BLLGeneral<Source.DBModel.Playlist> PlaylistBLL;
        /// <summary>
        /// Null until the first GetInstance call, which also fills the static accessors below.
        /// </summary>
        private static PlayListModelBLL _instance = null;
        private static SceneModelBLL sceneModelBLL = null;
        private static Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess.Relation_playlist2sceneDataAccess _relation_playlist2sceneDataAccess = null;
        private static Relation_schedule2playlistDataAccess _relation_schedule2playlistDataAccess = null;
        private static PlaylistDataAccess _playlistDataAccess = null;
        /// <summary>
        /// Created with the type rather than in GetInstance; UpdateSchedule(Guid,string) reads and
        /// saves schedule rows through it.
        /// </summary>
        private static ScheduleDataAccess _scheduleDataAccess = new ScheduleDataAccess();

        /// <summary>
        /// Private so instances come only from GetInstance.
        /// </summary>
        private PlayListModelBLL()
        {

        }

        /// <summary>
        /// Builds the singleton and the shared data-access objects on the first call only; later
        /// calls return the same instance without recreating any accessor.
        /// </summary>
        public static PlayListModelBLL GetInstance(string tableName = null)
        {
            if (_instance == null)
            {
                PlaylistBLL = BLLGeneral<Playlist>.GetInstance();
                _instance = new PlayListModelBLL();
                sceneModelBLL = SceneModelBLL.GetInstance();
                _playlistDataAccess = new PlaylistDataAccess();
                 _relation_playlist2sceneDataAccess = new Relation_playlist2sceneDataAccess();
                _relation_schedule2playlistDataAccess =
                    new Relation_schedule2playlistDataAccess();
                
            }
            return _instance;
        }

        /// <summary>
        /// 验证x,y位置是否占用
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public bool IsHasWidget(int x,int y,SceneData sceneData)
        {
            // Coordinates are compared as text, so x=3, y=5 matches a layout whose x is "3" and y
            // is "5". Containers and loose widgets are both scanned and the loops do not stop at a
            // hit, so the result is true when any element sits on that cell.
            bool isHas = false;//没有占用
            foreach (WidgetContainerData widgetContainerData in sceneData.page.widgetContainers)
            {
                if (widgetContainerData.layout.y == y.ToString()&&widgetContainerData.layout.x==x.ToString())
                {
                    isHas = true;
                }
            }

            foreach (WidgetData widgetData in sceneData.page.widgets)
            {
                if (widgetData.layout.y == y.ToString() && widgetData.layout.x == x.ToString())
                {
                    isHas = true;
                }
            }

            return isHas;
        }

        /// <summary>
        /// Visits each scene's loose page widgets first, then the widgets inside each container,
        /// scene by scene in collection order.
        /// </summary>
        public void ForeachWidgetInPlaylist(PlayListData playListData ,Action<WidgetData> runAction)
        {
            // A null playlist or a null scene collection returns without calling runAction;
            // nothing deeper, such as page or contents, is checked for null.
            if (playListData == null)
            {
                return;
            }
            if (playListData.sceneItems == null)
            {
                return;
            }
            foreach (SceneData sceneData in playListData.sceneItems)
            {
                foreach (WidgetData widgetData in sceneData.page.widgets)
                {
                    runAction.Invoke(widgetData);
                }
                foreach (WidgetContainerData widgetContainerData in sceneData.page.widgetContainers)
                {
                    foreach (WidgetData widgetData in widgetContainerData.contents.Widgets)
                    {
                        runAction.Invoke(widgetData);
                    }
                }
            }
        }


        /// <summary>
        /// 是否已经存在节目单:guid
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool IsExisted(Guid model)
        {
            // Loads every playlist row into memory and searches it by uuid; a null Entities or an
            // empty table gives false.
            List<Playlist> playlists = _playlistDataAccess.Entities?.ToList();
            if (playlists?.Count > 0)
            {
                Playlist isExistPlaylist = playlists.FirstOrDefault(x => x.uuid == model);
                if (isExistPlaylist != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Detects a name clash with a different playlist. Names are compared after ToLower, and a
        /// row with the model's own uuid is not a clash, so resaving a playlist under its own name
        /// passes. Example: stored "Lobby" with uuid A; a model "lobby" with uuid B gives true,
        /// with uuid A gives false.
        /// </summary>
        public bool IsExisted(PlayListData model)
        {
            List<Playlist> playlists = _playlistDataAccess.Entities?.ToList();
            if (playlists?.Count > 0)
            {
                // Only the first row whose name matches is examined.
                Playlist isExistPlaylist = playlists.FirstOrDefault(x => x.name.ToLower() == model.name.ToLower());
                if (isExistPlaylist != null&& isExistPlaylist.uuid != model.uuid)
                    return true;
            }
            return false;
        }


        /// <summary>
        /// 是否已经存在节目单名称:节目名称在数据库必须是唯一的
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool IsExistedName(PlayListData model)
        {
            // Looks the row up through the generic helper on the "name" column; unlike
            // IsExisted(PlayListData) it does not lowercase and does not exclude the model's own
            // uuid, so an existing playlist finds itself.
            Playlist playlist = BLLGeneral < Playlist >.GetInstance()
                .GetModel(model.name, "name");
            if (playlist != null)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Same lookup as IsExistedName for a bare name.
        /// </summary>
        public bool IsExistedByName(string name)
        {
            Playlist playlist = BLLGeneral<Playlist>.GetInstance()
                .GetModel(name, "name");
            if (playlist != null)
            {
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// Forces pickPolicy to "ORDER", rejects a name clash with -10 before anything is written,
        /// refreshes OwnFileSize, then routes by uuid: Update when a row with that uuid exists, Add
        /// otherwise.
        /// </summary>
        public int AddOrUpdate(ref PlayListData model,bool isLongScreen=false)
        {
            model.pickPolicy = "ORDER";

            if (IsExisted(model))
            {
                return -10;
            }

            // The size is stored as text and is computed before the save so the written row
            // carries the current figure.
            model.OwnFileSize =WidgetDataOperationBLL.GetInstance().GetOwnFileSize(model).ToString();
            bool isHasGuid = BLLGeneral<Playlist>.GetInstance().IsExistedByGuid(model.uuid, "uuid");
            if (isHasGuid)
            {
                return Update(model, isLongScreen);
            }
            else
            {
                return Add(ref model, isLongScreen);
            }
           
        }
        /// <summary>
        /// Same routing as the overload above, but without setting pickPolicy or refreshing
        /// OwnFileSize, and always with isLongScreen false.
        /// </summary>
        public int AddOrUpdate(PlayListData model)
        {
            if (IsExisted(model))
            {
                return -10;
            }

            bool isHasGuid = BLLGeneral<Playlist>.GetInstance().IsExistedByGuid(model.uuid, "uuid");
            if (isHasGuid)
            {
                return Update(model);
            }
            else
            {
                return Add(ref model);
            }
            
        }


        /// <summary>
        /// 直接进行数据库的节目单保存，参数进行了数据处理
        /// </summary>
        public int Add(ref PlayListData model,bool isLongScreen=false)
        {
            // A ref parameter cannot be used inside a lambda, so it is copied to a local that the
            // transaction body captures.
            var TempModel = model;
            Playlist playList = new Playlist(model);
            // For a long-screen playlist the row's sceneItems column is overwritten with a
            // serialized PlaylistSceneJsonModel holding IsLongScreen = true.
            if (isLongScreen)
            {
                playList.sceneItems = iJsonConvert.SerializeObject(new PlaylistSceneJsonModel() { IsLongScreen = isLongScreen });
           }
                // The playlist row is inserted before and outside the transaction; scenes and
                // relation rows are written only when the insert returns non-null.
                if (_playlistDataAccess.Insert(playList) != null)
                {
                    var finishedOperation = _relation_playlist2sceneDataAccess.RunInTransaction(() =>
                    {
                        foreach (SceneData scenedata in TempModel.sceneItems)
                        {
                            // The first scene that fails to save ends the loop, and -1 from the
                            // transaction body becomes the method's result.
                            if (sceneModelBLL.AddOrUpdate(scenedata) < 0)
                            {
                                return -1;
                            }

                            // One relation row per scene, keyed by playlist uuid and scene uuid,
                            // inserted in sceneItems order.
                            var relationship = new Source.DBModel.Relation_playlist2scene()
                            {
                                playlistuuid = playList.uuid,
                                sceneuuid = scenedata.uuid
                            };

                            _relation_playlist2sceneDataAccess.Insert(relationship);
                        }
                        //更改关联表

                        return 1;
                    });
                    // 1 when every scene was saved and linked, -1 from the first failing scene.
                    return finishedOperation;
                }


                // Reached only when the playlist insert returned null.
                return -1;

        }

  
        /// <summary>
        /// 修改播放列表和相关的场景和widget
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int Update(PlayListData model,bool isLongScreen = false)
        {
            // Copied for the lambda below. Unlike Add, the row update itself runs inside the
            // transaction, and the update time is stamped from the local clock.
            var TempModel = model;
            Playlist playList = new Playlist(model);
            if (isLongScreen)
            {
                playList.sceneItems = iJsonConvert.SerializeObject(new PlaylistSceneJsonModel() { IsLongScreen = isLongScreen });
            }
            playList.desktop_updateTime = DateTime.Now;
            var finishedOperation = _relation_playlist2sceneDataAccess.RunInTransaction(() =>
            {
                if (_playlistDataAccess.Update(playList) == false)
                    return -1;


                // Deleting this playlist's links first makes the loop a full replacement: a scene
                // dropped from the model loses its link, and a re-saved scene is not linked twice.
                // The scene rows themselves are not deleted here.
                _relation_playlist2sceneDataAccess.Delete(x => x.playlistuuid == playList.uuid);
                foreach (SceneData scenedata in TempModel.sceneItems)
                {
                    if (sceneModelBLL.AddOrUpdate(scenedata) < 0)
                    {
                        return -1;
                    }

                    var relationship = new Source.DBModel.Relation_playlist2scene()
                    {
                        playlistuuid = playList.uuid,
                        sceneuuid = scenedata.uuid
                    };

                    _relation_playlist2sceneDataAccess.Insert(relationship);
                }
                // Runs only after every scene is saved; writes the playlist's current name onto
                // the schedules bound to it.
                UpdateSchedule(model.uuid, model.name);
                return 1;
            });
            return finishedOperation;

        }


        /// <summary>
        /// Collects widgets whose source files are absent from disk. Container widgets of type
        /// "OfficeControl" need the original document and every image path; PICTURE, GIF and VIDEO
        /// widgets need originalDataSource, whether they sit in a container or loose on the page.
        /// Loose widgets of other types are not checked. Example: one container holding a VIDEO
        /// with a missing file and an Office widget missing two images yields a list of two
        /// entries.
        /// </summary>
        public List<WidgetData> CheckPlaylistFile(PlayListData playlistData)
        {
            List<WidgetData> errWidgetDatas = new List<WidgetData>();
            foreach (var scene in playlistData.sceneItems)
            {
                foreach (var widgetContainer in scene.page.widgetContainers)
                {
                    foreach (var widgetData in widgetContainer.contents.Widgets)
                    {
                        if (widgetData.type == "OfficeControl")
                        {
                            OfficeData officeData = new OfficeData();
                            // Metadata is either an OfficeData object already or something whose
                            // ToString gives JSON that deserializes into one.
                            if (widgetData?.metadata is OfficeData)
                            {
                                officeData =
                                    (OfficeData) widgetData.metadata;
                            }
                            else
                            {

                                officeData =
                                    iJsonConvert.DeserializeObject<OfficeData>(widgetData.metadata.ToString());
                            }
                            if (!File.Exists(officeData.OfficeOrgPath))
                            {
                                errWidgetDatas.Add(widgetData);
                                // A missing original document lists the widget once and skips the
                                // image checks.
                                continue;
                            }

                            foreach (var imagePath in officeData.ImagePaths)
                            {
                                if (!File.Exists(imagePath))
                                {
                                    errWidgetDatas.Add(widgetData);
                                    // The break stops a widget with several missing images from
                                    // being listed more than once.
                                    break;
                                }
                            }
                        }
                        else if (widgetData.type == "PICTURE"
                                 || widgetData.type == "GIF"
                                 || widgetData.type == "VIDEO")
                        {
                            if (!File.Exists(widgetData.originalDataSource))
                            {
                                errWidgetDatas.Add(widgetData);
                            }
                        }
                    }

                }

                foreach (WidgetData widgetData in scene.page.widgets)
                {
                    if (widgetData.type == "PICTURE"
                        || widgetData.type == "GIF"
                        || widgetData.type == "VIDEO")
                    {
                        if (!File.Exists(widgetData.originalDataSource))
                        {
                            errWidgetDatas.Add(widgetData);
                        }
                    }
                }
            }

            return errWidgetDatas;
        }


        /// <summary>
        /// 直接进行数据库的节目单保存，参数进行了数据处理
        /// </summary>
        public int UpdateByName(PlayListData model,bool isLongScreen=false)
        {
            // Matches the existing row by name rather than by uuid, overwrites it with the model's
            // data, then rebuilds the scene links under the model's uuid and renames the bound
            // schedules. These steps are not wrapped in RunInTransaction. With no row of that
            // name, the model is added as a new playlist.
            if (IsExistedName(model))
            {
                Playlist playList = new Playlist(model);
                if (isLongScreen)
                {
                    playList.sceneItems = iJsonConvert.SerializeObject(new PlaylistSceneJsonModel() { IsLongScreen = isLongScreen });
                }
                playList.desktop_updateTime = DateTime.Now;

                // The helper returns an affected-row count, so anything below 1 means no row with
                // this name was updated.
                if (BLLGeneral<Playlist>.GetInstance().Update(playList, "name") < 1)
                    return -1;

                _relation_playlist2sceneDataAccess.Delete(x => x.playlistuuid == playList.uuid);
                foreach (SceneData scenedata in model.sceneItems)
                {
                    if (sceneModelBLL.AddOrUpdate(scenedata) < 0)
                    {
                        return -1;
                    }

                    var relationship = new Source.DBModel.Relation_playlist2scene()
                    {
                        playlistuuid = playList.uuid,
                        sceneuuid = scenedata.uuid
                    };

                    _relation_playlist2sceneDataAccess.Insert(relationship);
                }
                UpdateSchedule(model.uuid, model.name);
                return 1;
            }

            // No playlist has this name, so it is inserted with its scenes.
            return Add(ref model, isLongScreen);
        }


        /// <summary>
        /// Same as the overload above, except at the end: instead of renaming schedule constraints,
        /// it moves the schedule links that pointed at lastPlayListuuid onto the model's uuid.
        /// </summary>
        public int UpdateByName(PlayListData model, Guid lastPlayListuuid,bool isLongScreen=false)
        {
            if (IsExistedName(model))
            {
                Playlist playList = new Playlist(model);
                if (isLongScreen)
                {
                    playList.sceneItems = iJsonConvert.SerializeObject(new PlaylistSceneJsonModel() {IsLongScreen = isLongScreen });
                }
                playList.desktop_updateTime = DateTime.Now;

                if (BLLGeneral<Playlist>.GetInstance().Update(playList, "name") < 1)
                    return -1;

                _relation_playlist2sceneDataAccess.Delete(x => x.playlistuuid == playList.uuid);
                foreach (SceneData scenedata in model.sceneItems)
                {
                    if (sceneModelBLL.AddOrUpdate(scenedata) < 0)
                    {
                        return -1;
                    }

                    var relationship = new Source.DBModel.Relation_playlist2scene()
                    {
                        playlistuuid = playList.uuid,
                        sceneuuid = scenedata.uuid
                    };

                    _relation_playlist2sceneDataAccess.Insert(relationship);
                }
                // Carries schedule bindings from the previous playlist uuid over to the saved one.
                UpdateSchedule(model.uuid, model.name, lastPlayListuuid);
                return 1;
            }

            return Add(ref model, isLongScreen);
        }


        /// <summary>
        /// Re-points every schedule-to-playlist relation that referenced lastPlayListuuid to
        /// playlistGuid. Rows whose scheduleuuid is "Bottom", the binding that IsExistInAS checks
        /// first, stay unchanged.
        /// </summary>
        public void UpdateSchedule(Guid playlistGuid, string playlistName,Guid lastPlayListuuid)
        {
            // Replaces the shared static accessor set up by GetInstance; later users of the field
            // get this new object.
            _relation_schedule2playlistDataAccess =
                new Relation_schedule2playlistDataAccess();
            var re = _relation_schedule2playlistDataAccess.Select(x =>
                x.playlistuuid == lastPlayListuuid&&x.scheduleuuid!="Bottom").ToList();

            foreach (var schedule2Playlist in re)
            {
                schedule2Playlist.playlistuuid = playlistGuid;
                _relation_schedule2playlistDataAccess.Update(schedule2Playlist);
            }
        }


 


        /// <summary>
        /// Inserts a ready-made row through the generic helper, with no scenes or relation rows,
        /// unlike Add(ref PlayListData).
        /// </summary>
        public int Add(Source.DBModel.Playlist model)
        {
            return PlaylistBLL.Add(model);
        }


        /// <summary>
        /// Returns the helper's maximum for the named column.
        /// </summary>
        public int MaxOf(string field)
        {
            return PlaylistBLL.MaxOf(field);
        }

        /// <summary>
        /// Deletes by numeric id through the helper only; scenes and relation rows are left alone.
        /// </summary>
        public int Delete(int id)
        {
            return PlaylistBLL.Delete(id);
        }


        /// <summary>
        /// 删除节目,包括场景补充
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public int DeleteByPlaylistGuid(Guid guid, string name)
        {
            // First removes the playlist's schedule bindings through ScheduleBLL and returns -1 if
            // that fails. Then, in one transaction, it deletes the playlist row and its scenes,
            // and the scene deletion's result becomes the return value.
            int finishedOperation = 0;

            var scheduleJsonObj = _relation_schedule2playlistDataAccess.Select(x => x.playlistuuid == guid);
            if (scheduleJsonObj != null)
            {
                int c = Evtavo.Platform.Model.Bll.ModelBLL.ScheduleBLL.GetInstance().Delete(guid,name);
                if (c < 0)
                {
                    return -1;
                }
            }

            // The schedule removal above has already run outside this transaction.
            finishedOperation = _playlistDataAccess.RunInTransaction(() =>
               {
                   _playlistDataAccess.Delete(x => x.uuid == guid);
                   return sceneModelBLL.DeleteByPlaylistGuid(guid);
               });


            return finishedOperation;
        }

        /// <summary>
        /// 判段节目单是否在轮播业务中存在绑定
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool IsExistInAS(PlayListData data)
        {
            _relation_schedule2playlistDataAccess =
                new Relation_schedule2playlistDataAccess();
            // A "Bottom" binding counts as membership on its own.
            var isAs = _relation_schedule2playlistDataAccess.Select(x =>
                x.playlistuuid == data.uuid &&x.scheduleuuid=="Bottom")?.Count()>0;
            if (isAs)
            {
                return true;
            }

                // Without it, the playlist counts as bound only when it has at least one schedule
                // relation and some schedule's constraintname equals its name. Example: links to
                // one schedule, but no schedule whose constraintname is the playlist name, gives
                // false.
                var csdz =
                _relation_schedule2playlistDataAccess.Select(x => x.playlistuuid == data.uuid)?.ToList() //select
                    ?.Count > 0;
            if (!csdz)
            {
                return false;
            }
            else
            {
                // constraintname is the field UpdateSchedule(Guid,string) sets to the playlist
                // name.
                return (new ScheduleDataAccess().Select(x => x.constraintname == data.name))?.ToList()
               ?.Count > 0; //select
            }

        }

        /// <summary>
        /// Groups this playlist's non-"Bottom" relations by scheduleName. A schedule row is updated
        /// when its name equals a group key and its reservedField1 equals the scheduleuuid of a
        /// relation in that group. Example: relation {scheduleName "Morning", scheduleuuid "s1"}
        /// and schedule {name "Morning", reservedField1 "s1"}: constraintname becomes playlistName;
        /// a schedule with reservedField1 "s2" is left alone.
        /// </summary>
        public void UpdateSchedule(Guid playlistGuid, string playlistName)
        {
            _relation_schedule2playlistDataAccess =
                new Relation_schedule2playlistDataAccess();
            var re = _relation_schedule2playlistDataAccess.Select(x =>
                x.playlistuuid == playlistGuid&&x.scheduleuuid!="Bottom");

            foreach (var item in re.GroupBy(x=>x.scheduleName))
            {
                // Scans every schedule row for each group, so the cost grows with groups times
                // schedules.
                foreach (var ScheduleItem in _scheduleDataAccess.Entities)
                {
                    if (ScheduleItem.name == item.Key)
                    {
                        if (item.FirstOrDefault(x => x.scheduleuuid == ScheduleItem.reservedField1) != null)
                        {
                            ScheduleItem.constraintname = playlistName;
                            _scheduleDataAccess.Update(ScheduleItem);

                        }
                    }
                }
            }
        }


        /// <summary>
        /// 获取视图绑定数据对象  
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        public PlayListData GetModelByGuid(Guid uuid)
        {
            // Returns null when no row has this uuid; otherwise the row becomes a PlayListData
            // whose scenes are loaded through SceneModelBLL.
            var playlist = _playlistDataAccess
                ?.Select(x => x.uuid == uuid)
                ?.FirstOrDefault(); //select
            if (playlist == null) return null;

            var resModel = new PlayListData(playlist);
            int fishiedOperation = _playlistDataAccess.RunInTransaction(() =>
            {
                resModel.sceneItems =
                    new ObservableCollection<SceneData>(
                        SceneModelBLL.GetInstance()
                            .GetModelListByPlaylistGuid(uuid));
            });

            // Recomputed after the scenes are filled, because the size is derived from their
            // widgets rather than taken from the stored column.
            resModel.OwnFileSize = WidgetDataOperationBLL.GetInstance().GetOwnFileSize(resModel).ToString();



            return resModel;
        }

        /// <summary>
        /// 获取视图绑定数据对象  
        /// </summary>
        /// <param name="pName"></param>
        /// <returns></returns>
        public PlayListData GetDetailedByName(string pName)
        {
            // Same loading as GetModelByGuid but finds the row by name, taking the first match.
            Playlist pl = _playlistDataAccess
                ?.Select(x => x.name == pName)
                ?.FirstOrDefault(); //select

            if (pl == null) return null;

            var resModel = new PlayListData(pl);
            int fishiedOperation = _playlistDataAccess.RunInTransaction(() =>
            {
                resModel.sceneItems =
                    new ObservableCollection<SceneData>(
                        SceneModelBLL.GetInstance()
                            .GetModelListByPlaylistGuid(pl.uuid));
            });
            resModel.OwnFileSize = WidgetDataOperationBLL.GetInstance().GetOwnFileSize(resModel).ToString();



            return resModel;
        }

        /// <summary>
        /// 名称固定，所以用名称索引对象
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public PlayListData GetModelByName(string name)
        {
            // Returns only the row-level fields: no scenes are loaded and OwnFileSize is not
            // recomputed.
            var playlist = _playlistDataAccess?.Select(x => x.name == name)?.FirstOrDefault();
            var resultPlayList = new PlayListData(playlist);
            return resultPlayList;
        }

        /// <summary>
        /// Builds a summary list without scenes. When a row's stored OwnFileSize is "0" or blank,
        /// the full playlist is loaded to compute the size, which is set on the in-memory row but
        /// not saved here; a row that GetModelByGuid cannot find is skipped.
        /// </summary>
        public List<PlayListData> GetPlayModelList()
        {
            List<PlayListData> result = new List<PlayListData>();
            List<Playlist> allPlayLists = new List<Playlist>();
            allPlayLists = _playlistDataAccess.Entities.ToList();
            foreach (Playlist playlist in allPlayLists)
            {
                if (playlist.OwnFileSize == "0"|| String.IsNullOrWhiteSpace(playlist.OwnFileSize))
                {
                    var temp = GetModelByGuid(playlist.uuid);
                    if (temp == null)
                    {
                        continue;
                    }
                    playlist.OwnFileSize = WidgetDataOperationBLL.GetInstance().GetOwnFileSize(temp).ToString();
                }

                var playListData = new PlayListData(playlist);
                result.Add(playListData);
            }

            return result;
        }
        /// <summary>
        /// Same summary list as GetPlayModelList, leaving out playlists whose IsLongScreen is true.
        /// </summary>
        public List<PlayListData> GetNoLongScreenPlayModelList()
        {
            List<PlayListData> result = new List<PlayListData>();
            List<Playlist> allPlayLists = new List<Playlist>();
            allPlayLists = _playlistDataAccess.Entities.ToList();
            foreach (Playlist playlist in allPlayLists)
            {
                if (playlist.OwnFileSize == "0" || String.IsNullOrWhiteSpace(playlist.OwnFileSize))
                {
                    var temp = GetModelByGuid(playlist.uuid);
                    if (temp == null)
                    {
                        continue;
                    }
                    playlist.OwnFileSize = WidgetDataOperationBLL.GetInstance().GetOwnFileSize(temp).ToString();
                }

                var playListData = new PlayListData(playlist);
                if (playListData.IsLongScreen == false)
                {
                    result.Add(playListData);
                }
               
            }

            return result;
        }

        /// <summary>
        /// Fully loads every playlist with its scenes, running one GetModelByGuid, and so one set
        /// of queries, per row.
        /// </summary>
        public List<PlayListData> GetModelList()
        {
            List<PlayListData> result = new List<PlayListData>();
            List<Playlist> allPlayLists = new List<Playlist>();
            allPlayLists = _playlistDataAccess.Entities.ToList();
            foreach (Playlist playlist in allPlayLists)
            {
                var playListData = GetModelByGuid(playlist.uuid);
                result.Add(playListData);
            }

            return result;
        }


        /// <summary>
        /// Returns 1 without reading the model or touching the database.
        /// </summary>
        public int AddPageByPlayList(PlayListData model)
        {
            return 1;
        }
    }
}
