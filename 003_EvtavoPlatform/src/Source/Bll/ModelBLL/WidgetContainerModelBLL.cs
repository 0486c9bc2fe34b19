/*
 * Saves, loads and deletes widget containers together with their widgets and widget groups,
 * through one shared instance created on first use. AddOrUpdate checks for an existing container
 * row with the model's uuid and picks an insert path or an update path. Both paths write the
 * container row, then each widget (updated if its uuid exists, inserted otherwise) with a
 * container-to-widget link, then each group through WidgetGroupModelBLL with a container-to-group
 * link. GetModelByPageGuid follows page link rows to rebuild containers with their contents, and
 * DeleteByPageGuid follows the same links to remove them. Results are 1 on success and -1 at the
 * first failed step, and rows written before that step stay written.
 */
using Evtavo.Platform.BLL;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Evtavo.Platform.Source.Bll.ModelBLL
{
    public class WidgetContainerModelBLL
    {
        /// <summary>
        /// Shared instance, created on the first GetInstance call and returned by every later call.
        /// </summary>
        private static WidgetContainerModelBLL _instance;

        /// <summary>
        /// Access objects for container rows, container-to-widget links, widget rows and page
        /// links, created with the instance and reused by every call.
        /// </summary>
        private WidgetContanterAccess _widgetContanterAccess = new WidgetContanterAccess();

        private Relation_widgetContainer2widgetAccess _relation_widgetContainer2widgetAccess = new Relation_widgetContainer2widgetAccess();

        private WidgetDataAccess _widgetDataAccess = new WidgetDataAccess();

        private Relation_page2widgetAccess _relation_page2widgetAccess = new Relation_page2widgetAccess();

        WidgetContainerModelBLL()
        {

        }
        /// <summary>
        /// Returns the same instance on every call after the first, whatever tableName is passed.
        /// </summary>
        public static WidgetContainerModelBLL GetInstance(string tableName = null)
        {
            if (_instance == null)
            {
                _instance = new WidgetContainerModelBLL();
            }
            return _instance;
        }

        /// <summary>
        /// A null Select result makes the ?. expression null, and null &gt; 0 is false, so it
        /// counts as not found and goes to Add.
        /// </summary>
        public int AddOrUpdate(WidgetContainerData model)
        {
            if (model == null)
            {
                return -1;
            }
            if (_widgetContanterAccess.Select(x => x.uuid == model.uuid)?.Count() > 0)
            {
                return this.Update(model);
            }
            else {
                return this.Add(model);
            }
        }

        /// <summary>
        /// The container is new here, so no old link rows are removed before the widget and group
        /// links are inserted.
        /// </summary>
        private int Add(WidgetContainerData model)
        {
            var modelWidgetContainer = new WidgetContainer(model);

            if (_widgetContanterAccess.Insert(modelWidgetContainer) == null) return -1;

            // Each widget is upserted by uuid, so a widget already stored for another container is
            // updated in place rather than duplicated.
            foreach (var item in model.contents.Widgets)
            {
                var witem = new Widget(item);
                if (_widgetDataAccess.Select(x => x.uuid == witem.uuid)?.Count() > 0)
                {
                    if (_widgetDataAccess.Update(witem) == false) return -1;
                }
                else {
                    if (_widgetDataAccess.Insert(witem) == null) return -1;
                }
                var itemRelation_widgetContainer2widgetAccess = new Relation_widgetContainer2widget() { widgetContaineruuid = model.uuid, widgetuuid = witem.uuid };
                if (_relation_widgetContainer2widgetAccess.Insert(itemRelation_widgetContainer2widgetAccess) == null) return -1;

            }
            foreach (var item in model.contents.WidgetGroups)
            {
                // The group is saved before its link row; AddOrUpdate returns below 1 for a null
                // group or a failed step, which stops this method with -1.
                if (WidgetGroupModelBLL.GetInstance().AddOrUpdate(item) < 1)
                {
                    return -1;
                }
                var itemRelation_widgetContainer2widgetAccess = new Relation_widgetContainer2widgetGroup()
                {
                    widgetContaineruuid = model.uuid,
                    widgetGroupuuid = item.uuid
                };
                if (BLLGeneral<Relation_widgetContainer2widgetGroup>.GetInstance().Add(itemRelation_widgetContainer2widgetAccess) < 1)
                {
                    return -1;
                }

            }
            return 1;
        }

        /// <summary>
        /// Replaces the container row and rebuilds both link sets from the model; widget and group
        /// rows that the model no longer lists keep their rows and only lose their links.
        /// </summary>
        private int Update(WidgetContainerData model)
        {
            var WidgetContainerModel = new WidgetContainer(model);
            if (_widgetContanterAccess.Update(WidgetContainerModel) == false) return -1;
            //删除关系表
            // A result of 0 (nothing deleted) is accepted. Only a negative result aborts.
            if (BLLGeneral<Relation_widgetContainer2widgetGroup>.GetInstance().DeleteByGuid(model.uuid, "widgetContaineruuid") < 0)
            {
                return -1;
            }
            // The link rows were already deleted above, so a null or empty group list leaves the
            // container with no groups.
            if (model.contents.WidgetGroups?.Count > 0)
            {
                if (model.contents.WidgetGroups.Count > 0)
                {
                    foreach (var item in model.contents.WidgetGroups)
                    {
                        if (WidgetGroupModelBLL.GetInstance().AddOrUpdate(item) < 1)
                        {
                            return -1;
                        }
                        var itemRelation_widgetContainer2widgetAccess = new Relation_widgetContainer2widgetGroup()
                        {
                            widgetContaineruuid = model.uuid,
                            widgetGroupuuid = item.uuid
                        };
                        if (BLLGeneral<Relation_widgetContainer2widgetGroup>.GetInstance().Add(itemRelation_widgetContainer2widgetAccess) < 1)
                        {
                            return -1;
                        }

                    }
                }

            }

            // Removes every widget link of this container before one is re-added per current
            // widget; its return value does not affect the result.
            _relation_widgetContainer2widgetAccess.Delete(x => x.widgetContaineruuid == model.uuid);
            //更新关系表
            if (model.contents.Widgets?.Count > 0)
            {
                if (model.contents.Widgets.Count > 0)
                {
                    foreach (var item in model.contents.Widgets)
                    {
                        // Same upsert-then-link step as in Add, so a widget listed twice gets two
                        // link rows.
                        var witem = new Widget(item);
                        if (_widgetDataAccess.Select(x => x.uuid == witem.uuid)?.Count() > 0)
                        {
                            if (_widgetDataAccess.Update(witem) == false) return -1;
                        }
                        else {
                            if (_widgetDataAccess.Insert(witem) == null) return -1;
                        }
                        var itemRelation_widgetContainer2widgetAccess = new Relation_widgetContainer2widget() { widgetContaineruuid = model.uuid, widgetuuid = witem.uuid };
                        if (_relation_widgetContainer2widgetAccess.Insert(itemRelation_widgetContainer2widgetAccess) == null) return -1;


                    }
                }

            }

            return 1;
        }

        /// <summary>
        /// Delegates to the generic helper for WidgetContainer, with field naming the column.
        /// </summary>
        public int MaxOf(string field)
        {
            return BLLGeneral<WidgetContainer>.GetInstance().MaxOf(field);
        }

        /// <summary>
        /// Adds only the container row, with no widgets, groups or links.
        /// </summary>
        public int Add(WidgetContainer model)
        {
            return BLLGeneral<WidgetContainer>.GetInstance().Add(model);
        }

        /// <summary>
        /// 根据页面ID获取容器
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        public List<WidgetContainerData> GetModelByPageGuid(Guid uuid)
        {
            var obj = new List<WidgetContainerData>();

            Relation_page2widget query = new Relation_page2widget();
            query.pageuuid = uuid;
            var list = new List<Relation_page2widget>();

            // Page link rows carry both a container id and a group id; rows with an empty
            // container id are skipped below.
            list = _relation_page2widgetAccess.Select(x => x.pageuuid == uuid).ToList();
            foreach (var itemRelation in list)
            {
                if (itemRelation.widgetContaineruuid == Guid.Empty) continue;
                // Looks up the container row by the linked id and wraps it in a
                // WidgetContainerData.
                var obWidgetContainer = new WidgetContainerData(_widgetContanterAccess.Select(x => x.uuid == itemRelation.widgetContaineruuid)?.FirstOrDefault());

                if (obWidgetContainer == null) continue;
                if (itemRelation.widgetContaineruuid != Guid.Empty)
                {
                    var contains = WidgetModelBLL.GetInstance().GetWidgetModelListByWidgetContainerGuid(itemRelation.widgetContaineruuid);
                    // Widgets are replaced only when the lookup returns a non-empty list;
                    // otherwise contents.Widgets keeps what the WidgetContainerData constructor
                    // set.
                    if (contains != null && contains.Count > 0)
                    {
                        obWidgetContainer.contents.Widgets = new System.Collections.ObjectModel.ObservableCollection<WidgetData>(contains);
                    }
                }
                // The group list comes from the container-to-group links looked up by this
                // container id.
                if (itemRelation.widgetContaineruuid != Guid.Empty)
                {
                    var groups = WidgetGroupModelBLL.GetInstance().GetModelByWidgetContainerGuid(itemRelation.widgetContaineruuid);
                    // Unlike widgets, groups are assigned even when the lookup finds none, which
                    // gives an empty collection.
                    obWidgetContainer.contents.WidgetGroups = new System.Collections.ObjectModel.ObservableCollection<WidgetGroupData>(groups);

                }
                // One entry per page link that has a container id, in link order, so a container
                // linked twice appears twice.
                obj.Add(obWidgetContainer);
            }

            return obj;
        }

        /// <summary>
        /// Returns 1 when the page's containers are gone, also when it had none (an empty page), and -1 when a step fails.
        /// </summary>
        public int DeleteByPageGuid(Guid guid)
        {
            var query = new Relation_page2widget();
            query.pageuuid = guid;
            var list = new List<Relation_page2widget>();
            list = _relation_page2widgetAccess.Select(x => x.pageuuid == guid)?.ToList();
            if (list == null || list.Count < 1)
            {
                return 1;
            }

            foreach (var item in list)
            {
                if (item.widgetContaineruuid == Guid.Empty) continue;
                // Removes the container's widgets first; a result below 1 returns -1 before any
                // link or container row of this item is deleted.
                if (WidgetModelBLL.GetInstance().DeleteByWidgetContainerGuid(item.widgetContaineruuid) < 1)
                {
                    return -1;
                }
                // Links and the container row are removed only while the container row still
                // exists, so a link to a missing container stays.
                if (_widgetContanterAccess.Select(x => x.uuid == item.widgetContaineruuid)?.Count() > 0)
                {
                    // Deleting by container id removes links from every page to this container,
                    // not only from this page; if the container delete then fails, -1 is returned
                    // with the links already gone.
                    _relation_page2widgetAccess.Delete(x => x.widgetContaineruuid == item.widgetContaineruuid);
                    if (_widgetContanterAccess.Delete(x => x.uuid == item.widgetContaineruuid) == false) return -1;
                }

            }
            return 1;
        }
    }
}
