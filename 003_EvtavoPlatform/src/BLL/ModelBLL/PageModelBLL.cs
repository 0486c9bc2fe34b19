/*
 * Saves pages together with their widget containers and widgets, and reads or deletes the pages
 * linked to a scene. AddOrUpdate chooses Add or Update depending on whether a page row with the
 * same uuid exists. Both paths write the page row, hand each container to WidgetContainerModelBLL,
 * upsert each widget directly, and insert one page-to-widget relation row per child. The delete
 * and read methods start from scene-to-page relation rows and reach widgets, containers and groups
 * through their own model BLL singletons. Write methods return 1 on success and -1 at the first
 * step that fails.
 */
using log4net;
using Newtonsoft.Json;
using Evtavo.Platform.BLL;
using Evtavo.Platform.DAL.Player;
using Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess;
using Evtavo.Platform.Source.Bll.ModelBLL;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.JsonModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evtavo.Platform.BLL.ModelBLL
{
    public class PageModelBLL
    {
        #region 单例
        private static PageModelBLL _instance = null;
        PageDataAccess _pageDataAccess = new PageDataAccess();
        Relation_page2widgetAccess _relation_page2widgetAccess = new Relation_page2widgetAccess();
        WidgetDataAccess _widgetDataAccess = new WidgetDataAccess();
        Relation_scene2pageAccess _relation_scene2pageAccess = new Relation_scene2pageAccess();
        /// <summary>
        /// Static helpers are assigned only on the first GetInstance call, before the instance
        /// exists; PageBLL is the one that MaxOf and Add(Page) rely on.
        /// </summary>
        private static RelationBLL<Relation_playlist2scene> Relation_playlist2sceneBLL;
        private static RelationBLL<Relation_scene2page> Relation_scene2pageBLL;
        private static BLLGeneral<Scene> SceneBLL;
        private static BLLGeneral<Page> PageBLL;
        private PageModelBLL()
        {

        }

        public static PageModelBLL GetInstance(string tableName = null)
        {
            // The helpers are initialized in the same first-call branch, so any instance handed
            // out already has PageBLL set.
            if (_instance == null)
            {
                PageBLL = BLLGeneral<Page>.GetInstance();
                Relation_playlist2sceneBLL = RelationBLL<Relation_playlist2scene>.GetInstance();
                Relation_scene2pageBLL = RelationBLL<Relation_scene2page>.GetInstance();
                SceneBLL = BLLGeneral<Scene>.GetInstance();
                _instance = new PageModelBLL();
            }

            return _instance;
        }

        public int MaxOf(string field)
        {
            return PageBLL.MaxOf(field, "");
        }

        /// <summary>
        /// This public overload takes a Page row; AddOrUpdate passes a PageData, so its call binds
        /// to the private Add(PageData) below instead.
        /// </summary>
        public int Add(Page model)
        {
            return PageBLL.Add(model);
        }
        #endregion

        /// <summary>
        /// Returns -1 for null input. Through ?. and ?? 0, a null Select result counts as zero
        /// matches and the page is added; a single row with the same uuid sends it to Update.
        /// </summary>
        public int AddOrUpdate(PageData model)
        {
            if (model == null)
            {
                return -1;
            }
            if ((_pageDataAccess.Select(x => x.uuid == model.uuid)?.Count() ?? 0) > 0)
            {
                return Update(model);
            }
            else
            {
                return Add(model);
            }
        }
        /// <summary>
        /// Inserts the page row first, then its children in two passes, and gives each child its
        /// own relation row naming either a container or a widget uuid. Returns -1 as soon as the
        /// insert of the page, any child or any relation row fails, and 1 otherwise.
        /// </summary>
        private int Add(PageData model)
        {
            var pageModel = new Page(model);
            if (_pageDataAccess.Insert(pageModel) == null)
            {
                return -1;
            }
            foreach (var item in model.widgetContainers)
            {
                // Containers are saved through their own BLL, which decides between insert and
                // update; a negative result stops before the relation row is written.
                if (WidgetContainerModelBLL.GetInstance().AddOrUpdate(item) < 0)
                {
                    return -1;
                }
                var relation_page2widget = new Relation_page2widget()
                {
                    pageuuid = pageModel.uuid,
                    widgetContaineruuid = item.uuid
                };
                if (_relation_page2widgetAccess.Insert(relation_page2widget) == null)
                {
                    return -1;
                }
            }
            foreach (var item in model.widgets)
            {
                var temp = new Widget(item);
                // When Select returns null, comparing the null count with 0 yields false, so that
                // widget goes to Insert.
                if (_widgetDataAccess.Select(x => x.uuid == temp.uuid)?.Count() > 0)
                {
                    if (!_widgetDataAccess.Update(temp))
                    {
                        return -1;
                    }
                }
                else
                {
                    if (_widgetDataAccess.Insert(temp) == null)
                    {
                        return -1;
                    }
                }
                var relation_page2widget = new Relation_page2widget()
                {
                    pageuuid = pageModel.uuid,
                    widgetuuid = temp.uuid
                };
                if (_relation_page2widgetAccess.Insert(relation_page2widget) == null)
                {
                    return -1;
                }
            }
            return 1;
        }
        /// <summary>
        /// Rewrites the page row, then rebuilds its relation rows from the given containers and
        /// widgets; if the page update fails, nothing else is touched.
        /// </summary>
        private int Update(PageData model)
        {
            var page = new Page(model);

            if (!_pageDataAccess.Update(page))
            {
                return -1;
            }
            // Drops every relation row of this page so that the rows reinserted below match
            // model.widgetContainers and model.widgets exactly; the container and widget rows
            // themselves are kept and upserted.
            _relation_page2widgetAccess.Delete(x => x.pageuuid == page.uuid);
            foreach (var item in model.widgetContainers)
            {
                if (WidgetContainerModelBLL.GetInstance().AddOrUpdate(item) < 0)
                {
                    return -1;
                }
                var relation_page2widget = new Relation_page2widget()
                {
                    pageuuid = page.uuid,
                    widgetContaineruuid = item.uuid
                };
                if (_relation_page2widgetAccess.Insert(relation_page2widget) == null)
                {
                    return -1;
                }
            }
            foreach (var item in model.widgets)
            {
                var temp = new Widget(item);
                if (_widgetDataAccess.Select(x => x.uuid == temp.uuid)?.Count() > 0)
                {
                    if (!_widgetDataAccess.Update(temp))
                    {
                        return -1;
                    }
                }
                else
                {
                    if (_widgetDataAccess.Insert(temp) == null)
                    {
                        return -1;
                    }
                }
                var relation_page2widget = new Relation_page2widget()
                {
                    pageuuid = page.uuid,
                    widgetuuid = temp.uuid
                };
                if (_relation_page2widgetAccess.Insert(relation_page2widget) == null)
                {
                    return -1;
                }
            }
            return 1;
            
        }
        
        /// <summary>
        /// Removes the scene's relation rows and then every still-existing page they pointed to,
        /// including that page's containers and widgets.
        /// </summary>
        public int DeleteBySceneGuid(Guid guid)
        {
            var relationModel = new Relation_scene2page();
            relationModel.sceneuuid = guid;
            // The relation list is read before the delete on the next line, because afterwards it
            // is the only way to find the pages.
            var relationModelList = _relation_scene2pageAccess.Select(x => x.sceneuuid == guid);
            _relation_scene2pageAccess.Delete(x => x.sceneuuid == guid);
            // A scene with no linked pages counts as deleted and returns 1.
            if (relationModelList ==null || relationModelList.Count() < 1)
            {
                return 1;
            }
            foreach (var item in relationModelList)
            {
                // Pages whose row is already gone are skipped rather than treated as errors.
                if (_pageDataAccess.Select(x => x.uuid == item.pageuuid).Count() > 0)
                {
                    // The page's containers and widgets are deleted through their BLLs before the
                    // page row; a result below 1 from either, or a failed page delete, returns -1.
                    if (WidgetContainerModelBLL.GetInstance().DeleteByPageGuid(item.pageuuid) < 1 || WidgetModelBLL.GetInstance().DeleteByPageGuid(item.pageuuid) < 1 | !_pageDataAccess.Delete(x => x.uuid == item.pageuuid))
                    {
                        return -1;
                    }
                }
            }
            return 1;
        }
        /// <summary>
        /// Builds one PageData for the scene from its relation rows and fills in widgets,
        /// containers and groups; returns null when the scene has no relation rows.
        /// </summary>
        public PageData GetModelBySceneGuid(Guid uuid)
        {
            PageData model = null;
            var relationModel = new Relation_scene2page();
            relationModel.sceneuuid = uuid;
            var relationModelList = new List<Relation_scene2page>();
            relationModelList = _relation_scene2pageAccess.Select(x => x.sceneuuid == uuid).ToList();
            if (relationModelList != null)
            {
                foreach (Relation_scene2page itemRelation in relationModelList)
                {
                    Page temp = _pageDataAccess.Select(x => x.uuid == itemRelation.pageuuid)?.FirstOrDefault();
                    if (temp == null)
                    {
                        break;
                    }
                    model = new PageData(temp);
                    model.widgets = new System.Collections.ObjectModel.ObservableCollection<WidgetData>(WidgetModelBLL.GetInstance().GetWidgetModelListByPageGuid(itemRelation.pageuuid));
                    model.widgetContainers = new System.Collections.ObjectModel.ObservableCollection<WidgetContainerData>(WidgetContainerModelBLL.GetInstance().GetModelByPageGuid(itemRelation.pageuuid));
                    model.widgetGroups = new System.Collections.ObjectModel.ObservableCollection<WidgetGroupData>(WidgetGroupModelBLL.GetInstance().GetModelByPageGuid(itemRelation.pageuuid));
                    // Only the first relation row becomes a model, so a scene linked to several
                    // pages yields a single page.
                    break;
                }
            }
            return model;
        }

        /// <summary>
        /// Lists every linked page that still exists, using the generic relation and page helpers
        /// rather than the data-access fields; a relation model with only sceneuuid set is passed
        /// as the filter.
        /// </summary>
        public List<PageData> GetModelListBySceneGuid(Guid uuid)
        {
            List<PageData> models = new List<PageData>();
            Relation_scene2page relationModel = new Relation_scene2page();
            relationModel.sceneuuid = uuid;
            List<Relation_scene2page> relationModels = new List<Relation_scene2page>();
            relationModels = RelationBLL<Relation_scene2page>.GetInstance().GetModelList(relationModel);

            foreach (var itemRelation in relationModels)
            {
                // Relations that point at a missing page are skipped; the page is then fetched
                // again to build the model.
                if (BLLGeneral<Page>.GetInstance().GetModelByGuid(itemRelation.pageuuid, "uuid") == null)
                {
                    continue;
                }
                var page = new PageData(BLLGeneral<Page>.GetInstance().GetModelByGuid(itemRelation.pageuuid, "uuid"));
                // Only widgets are loaded here; unlike in GetModelBySceneGuid, containers and
                // groups are not loaded.
                page.widgets = new System.Collections.ObjectModel.ObservableCollection<WidgetData>(WidgetModelBLL.GetInstance().GetWidgetModelListByPageGuid(itemRelation.pageuuid));
                models.Add(page);
            }
            return models;
        }

        public List<SceneData> GetPageListByPlayListUUID(Guid uuid)
        {
            return null;
        }
    }
}
