/*
 * Saves, loads and deletes widget groups and their member widgets through generic BLL helpers,
 * using one shared instance created on first use. AddOrUpdate picks an insert path or an update
 * path by whether the group uuid exists. The update path drops the group's widget links first, and
 * then both paths upsert each widget and add a group-to-widget link. Loading rebuilds groups from
 * page links or container links and fills each one with the widgets found by group id. Deletes
 * walk container or page links and remove the group's widgets, its link rows and the group row,
 * returning 1 on success and -1 when a step fails.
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
    public class WidgetGroupModelBLL
    {
        /// <summary>
        /// Shared instance, created on the first GetInstance call.
        /// </summary>
        private static WidgetGroupModelBLL _instance;

        private Relation_page2widgetAccess _relation_page2widget = new Relation_page2widgetAccess();

        WidgetGroupModelBLL()
        {

        }
        /// <summary>
        /// Returns the same instance on every call after the first, whatever tableName is passed.
        /// </summary>
        public static WidgetGroupModelBLL GetInstance(string tableName = null)
        {
            if (_instance == null)
            {
                _instance = new WidgetGroupModelBLL();
            }
            return _instance;
        }

        public int AddOrUpdate(WidgetGroupData model)
        {
            if (model == null)
            {
                return -1;
            }
            // A null model returns -1 above; otherwise a stored group with the same uuid selects
            // Update, else Add.
            if (BLLGeneral<WidgetGroupData>.GetInstance().IsExistedByGuid(model.uuid, "uuid"))
            {
                return this.Update(model);
            }
            else {
                return this.Add(model);
            }
        }

        private int Add(WidgetGroupData model)
        {

            var modelWidgetGroup = new WidgetGroup(model);
            // The group row is written before any widget or link, and a result below 1 stops with
            // -1.
            if (BLLGeneral<WidgetGroup>.GetInstance().Add(modelWidgetGroup) < 1) return -1;

            foreach (var item in model.contents.Widgets)
            {
                // Widget saves treat only negative results as failure, so an update or add that
                // reports 0 continues; link inserts need at least 1.
                if (BLLGeneral<Widget>.GetInstance().IsExistedByGuid(item.uuid, "uuid"))
                {
                    if (BLLGeneral<Widget>.GetInstance().Update(item) < 0) return -1;
                }
                else {
                    if (BLLGeneral<Widget>.GetInstance().Add(item) < 0) return -1;
                }
                var itemRelation_widgetContainer2widgetAccess = new Relation_widgetGroup2widget() { widgetGroupuuid = model.uuid, widgetuuid = item.uuid };
                if (BLLGeneral<Relation_widgetGroup2widget>.GetInstance().Add(itemRelation_widgetContainer2widgetAccess) < 1) return -1;

            }
            return 1;
        }

        /// <summary>
        /// Replaces the group row, deletes all its widget links, and then re-adds each widget and
        /// link; widgets dropped from the model keep their rows.
        /// </summary>
        private int Update(WidgetGroupData model)
        {
            var modelWidgetGroup = new WidgetGroup(model);
            // A result below 1 means the group row was not updated and aborts before any link is
            // touched.
            if (BLLGeneral<WidgetGroup>.GetInstance().UpdateByGuid(modelWidgetGroup) < 1) return -1;
            //删除关系表
            if (BLLGeneral<Relation_widgetGroup2widget>.GetInstance().DeleteByGuid(modelWidgetGroup.uuid, "widgetGroupuuid") < 0)
            {
                return -1;
            }
            foreach (var item in model.contents.Widgets)
            {
                if (BLLGeneral<Widget>.GetInstance().IsExistedByGuid(item.uuid, "uuid"))
                {
                    if (BLLGeneral<Widget>.GetInstance().Update(item) < 0)
                    {
                        return -1;
                    }
                }
                else {
                    if (BLLGeneral<Widget>.GetInstance().Add(item) < 0)
                    {
                        return -1;
                    }
                }
                var itemRelation_widgetContainer2widgetAccess = new Relation_widgetGroup2widget() { widgetGroupuuid = model.uuid, widgetuuid = item.uuid };
                if (BLLGeneral<Relation_widgetGroup2widget>.GetInstance().Add(itemRelation_widgetContainer2widgetAccess) < 1)
                {
                    return -1;
                }

            }

            return 1;
        }

        /// <summary>
        /// Delegates to the generic helper by integer id; DeleteByGuid below does the same by the
        /// uuid column.
        /// </summary>
        public int Delete(int id)
        {
            return BLLGeneral<WidgetGroup>.GetInstance().Delete(id);
        }

        public int DeleteByGuid(Guid uuid)
        {
            return BLLGeneral<WidgetGroup>.GetInstance().DeleteByGuid(uuid, "uuid");
        }

        public int DeleteByWidgetContainerGuid(Guid guid)
        {
            var query = new Relation_widgetContainer2widgetGroup();
            query.widgetContaineruuid = guid;
            var list = new List<Relation_widgetContainer2widgetGroup>();
            // The query object carries only the container id and is passed to
            // RelationBLL.GetModelList to fetch that container's group links.
            list = RelationBLL<Relation_widgetContainer2widgetGroup>.GetInstance().GetModelList(query);
            if (list == null || list.Count < 1)
            {
                return 1;
            }

            foreach (var item in list)
            {
                // Links whose group row no longer exists are skipped instead of failing.
                if (BLLGeneral<WidgetGroup>.GetInstance().GetModelByGuid(item.widgetGroupuuid, "uuid") == null) continue;
                // The single | runs all three deletes even when an earlier one fails. For example,
                // if the widget delete returns 0, the link and group deletes still run and the
                // method returns -1. Links are deleted by group id, so the group's links to other
                // containers go too.
                if (WidgetModelBLL.GetInstance().DeleteByWidgetGroupGuid(item.widgetGroupuuid) < 1 |
                    BLLGeneral<Relation_widgetContainer2widgetGroup>.GetInstance().DeleteByGuid(item.widgetGroupuuid, "widgetGroupuuid") < 1 |
                    BLLGeneral<WidgetGroup>.GetInstance().DeleteByGuid(item.widgetGroupuuid, "uuid") < 1)
                {
                    return -1;
                }

            }
            return 1;
        }

        public int DeleteByPageGuid(Guid guid)
        {
            var query = new Relation_page2widget();
            query.pageuuid = guid;
            // Page links are read directly through the access object, unlike the container path
            // above, which goes through RelationBLL.
            var list = _relation_page2widget.Select(x => x.pageuuid == guid).ToList();

            if (list == null || list.Count < 1)
            {
                return 1;
            }

            foreach (var item in list)
            {
                if (BLLGeneral<WidgetGroup>.GetInstance().GetModelByGuid(item.widgetGroupuuid, "uuid") == null) continue;
                // Same non-short-circuit | as above: all three deletes run, and page links are
                // removed by group id across every page.
                if (WidgetModelBLL.GetInstance().DeleteByWidgetGroupGuid(item.widgetGroupuuid) < 1 |
                    BLLGeneral<Relation_page2widget>.GetInstance().DeleteByGuid(item.widgetGroupuuid, "widgetGroupuuid") < 1 |
                    BLLGeneral<WidgetGroup>.GetInstance().DeleteByGuid(item.widgetGroupuuid, "uuid") < 1)
                {
                    return -1;
                }

            }
            return 1;
        }

        /// <summary>
        /// 根据页面ID获取容器
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        public List<WidgetGroupData> GetModelByPageGuid(Guid uuid)
        {
            var obj = new List<WidgetGroupData>();

            Relation_page2widget query = new Relation_page2widget();
            query.pageuuid = uuid;
            var list = new List<Relation_page2widget>();

            list = _relation_page2widget.Select(x => x.pageuuid == uuid).ToList();

            foreach (var item in list)
            {
                // Page links with an empty group id, or whose group row is missing, are skipped.
                if (item.widgetGroupuuid == Guid.Empty || BLLGeneral<WidgetGroup>.GetInstance().GetModelByGuid(item.widgetGroupuuid, "uuid") == null) continue;

                // The group row is fetched again here to build the data object.
                var widgetGroup = new WidgetGroupData(BLLGeneral<WidgetGroup>.GetInstance().GetModelByGuid(item.widgetGroupuuid, "uuid"));

                if (item.widgetGroupuuid != Guid.Empty)
                    widgetGroup.contents.Widgets = new System.Collections.ObjectModel.ObservableCollection<WidgetData>(WidgetModelBLL.GetInstance().GetWidgetModelListByWidgetGroupGuid(item.widgetGroupuuid));
                // One entry per matching page link, in link order.
                obj.Add(widgetGroup);
            }
            return obj;
        }

        /// <summary>
        /// uuid is matched against widgetContaineruuid, so this returns the groups linked to a container.
        /// </summary>
        public List<WidgetGroupData> GetModelByWidgetContainerGuid(Guid uuid)
        {
            var obj = new List<WidgetGroupData>();

            Relation_widgetContainer2widgetGroup query = new Relation_widgetContainer2widgetGroup();
            query.widgetContaineruuid = uuid;
            var list = new List<Relation_widgetContainer2widgetGroup>();
            // The query carries only the container id.
            list = RelationBLL<Relation_widgetContainer2widgetGroup>.GetInstance().GetModelList(query);
            foreach (var item in list)
            {
                // The single | runs the group lookup even for an empty id; either condition skips
                // the link.
                if (item.widgetGroupuuid == Guid.Empty | BLLGeneral<WidgetGroup>.GetInstance().GetModelByGuid(item.widgetGroupuuid, "uuid") == null) continue;

                var widgetGroup = new WidgetGroupData(BLLGeneral<WidgetGroup>.GetInstance().GetModelByGuid(item.widgetGroupuuid, "uuid"));

                // Widgets are always assigned from the group-id lookup, replacing whatever the
                // constructor set.
                widgetGroup.contents.Widgets = new System.Collections.ObjectModel.ObservableCollection<WidgetData>(WidgetModelBLL.GetInstance().GetWidgetModelListByWidgetGroupGuid(item.widgetGroupuuid));

                obj.Add(widgetGroup);
            }
            return obj;
        }
    }
}
