/*
 * Reads and deletes widgets through the link tables that tie them to pages, widget containers and
 * widget groups, and wraps single-widget add, update, fetch and existence checks. The page and
 * container paths read link rows through data access objects held as fields, look up each linked
 * widget by its uuid and wrap it in WidgetData. The group path and the single-widget methods go
 * through the generic RelationBLL and BLLGeneral singletons instead. All callers share one
 * instance from GetInstance, and each delete method returns 1 or -1.
 */
using System.Collections.Generic;
using System.Linq;
using Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.Data;

namespace Evtavo.Platform.BLL.ModelBLL
{
    public class WidgetModelBLL
    {
        /// <summary>
        /// Created on the first GetInstance call and returned by every later call.
        /// </summary>
        private static WidgetModelBLL _instance;
        private readonly Relation_page2widgetAccess _relation_page2widgetAccess = new Relation_page2widgetAccess();
        private readonly Relation_widgetContainer2widgetAccess _relation_widgetContainer2widgetAccess = new Relation_widgetContainer2widgetAccess();

        private readonly WidgetDataAccess _widgetDataAccess = new WidgetDataAccess();

        private WidgetModelBLL()
        {
        }

        /// <summary>
        /// The tableName argument is not read; every call returns the same shared instance.
        /// </summary>
        public static WidgetModelBLL GetInstance(string tableName = null)
        {
            if (_instance == null) _instance = new WidgetModelBLL();
            return _instance;
        }

        public List<WidgetData> GetWidgetModelListByPageGuid(System.Guid guid)
        {
            var wModels = new List<WidgetData>();

            var rpw = new Relation_page2widget {pageuuid = guid};
            // Links are matched on page uuid, and the result keeps the order of the link rows.
            var listRpw = _relation_page2widgetAccess.Select(x => x.pageuuid == guid).ToList();

            foreach (var item in listRpw)
            {
                // A link with an empty widget uuid is skipped rather than looked up.
                if (item.widgetuuid == default(System.Guid))
                    continue;

                // Only the first widget with the uuid is used; a link whose widget is gone is
                // dropped, so the result can be shorter than the link list.
                var model = _widgetDataAccess.Select(x => x.uuid == item.widgetuuid)?.FirstOrDefault();
                if (model == null)
                    continue;

                var wModel = new WidgetData(model);
                wModels.Add(wModel);
            }

            return wModels;
        }

        public List<WidgetData> GetWidgetModelListByWidgetContainerGuid(System.Guid guid)
        {
            var wModels = new List<WidgetData>();

            var rpw = new Relation_widgetContainer2widget {widgetContaineruuid = guid};
            var listRpw =
                _relation_widgetContainer2widgetAccess.Select(x => x.widgetContaineruuid == guid).ToList();

            // An index loop is used so that each link's position can become the widget's
            // viewOrder.
            for (var i = 0; i < listRpw.Count; i++)
            {
                var model = _widgetDataAccess.Select(x => x.uuid == listRpw[i].widgetuuid)?.FirstOrDefault();
                if (model == null)
                    continue;

                // viewOrder is the 1-based position of the link row, counted before missing
                // widgets are dropped, so links A, B (missing) and C give A=1 and C=3.
                var wModel = new WidgetData(model)
                {
                    viewOrder = i + 1
                };
                wModels.Add(wModel);
            }

            return wModels;
        }

        public List<WidgetData> GetWidgetModelListByWidgetGroupGuid(System.Guid guid)
        {
            var wModels = new List<WidgetData>();

            var rpw = new Relation_widgetGroup2widget {widgetGroupuuid = guid};
            var listRpw = RelationBLL<Relation_widgetGroup2widget>.GetInstance().GetModelList(rpw);

            foreach (var item in listRpw)
            {
                // A link whose widget no longer exists is skipped; otherwise the widget is fetched
                // again to build the WidgetData.
                if (BLLGeneral<Widget>.GetInstance().GetModelByGuid(item.widgetuuid, "uuid") == null)
                    continue;

                var modelTemp = BLLGeneral<Widget>.GetInstance().GetModelByGuid(item.widgetuuid, "uuid");
                var tempw = new WidgetData(modelTemp);

                wModels.Add(tempw);
            }

            return wModels;
        }

        public int Add(WidgetData wModel)
        {
            // The WidgetData is converted to a Widget entity, and BLLGeneral's return value is
            // passed back unchanged.
            return BLLGeneral<Widget>.GetInstance().Add(new Widget(wModel));
        }

        public int Update(WidgetData wModel)
        {
            // The update goes through BLLGeneral's UpdateByGuid.
            return BLLGeneral<Widget>.GetInstance().UpdateByGuid(new Widget(wModel));
        }

        public int DeleteByPageGuid(System.Guid guid)
        {
            var model = new Relation_page2widget();

            model.pageuuid = guid;
            var listModel = _relation_page2widgetAccess.Select(x => x.pageuuid == guid);
            // A page without links (nothing left to delete) gives 1, as one whose links were all
            // skipped; the loop stops with -1 at the first failed widget delete.
            if (listModel == null || listModel.Count() < 1)
                return 1;

            foreach (var item in listModel)
            {
                if (item.widgetuuid == default(System.Guid))
                    continue;

                // Only a null Select result skips the link, so an empty result still reaches the
                // deletes.
                if (_widgetDataAccess.Select(x => x.uuid == item.widgetuuid) == null)
                    continue;

                // The links are removed by widget uuid across every page before the widget is
                // deleted, so a -1 return leaves this widget's links and the earlier widgets
                // already deleted.
                _relation_page2widgetAccess.Delete(x => x.widgetuuid == item.widgetuuid);
                //Main
                if (!_widgetDataAccess.Delete(x => x.uuid == item.widgetuuid))
                    return -1;
            }
            return 1;
        }

        public int DeleteByWidgetContainerGuid(System.Guid guid)
        {
            var model = new Relation_widgetContainer2widget();

            model.widgetContaineruuid = guid;

            var rpws = new List<Relation_widgetContainer2widget>();
            rpws = _relation_widgetContainer2widgetAccess.Select(x => x.widgetContaineruuid == guid)?.ToList();
            // All container links are deleted before the empty check, so a container with no links
            // returns -1, unlike DeleteByPageGuid, which returns 1.
            _relation_widgetContainer2widgetAccess.Delete(x => x.widgetContaineruuid == guid);

            if (rpws == null || rpws.Count < 1)
                return -1;

            foreach (var item in rpws)
            {
                if (item.widgetuuid == default(System.Guid))
                    continue;

                // A widget is deleted only when at least one row matches; a missing widget is
                // skipped without error.
                if (_widgetDataAccess.Select(x => x.uuid == item.widgetuuid)?.Count() > 0)
                    if (!_widgetDataAccess.Delete(x => x.uuid == item.widgetuuid))
                        return -1;
            }
            return 1;
        }

        public int DeleteByWidgetGroupGuid(System.Guid guid)
        {
            var model = new Relation_widgetGroup2widget();

            model.widgetGroupuuid = guid;
            var rpws = new List<Relation_widgetGroup2widget>();
            rpws = RelationBLL<Relation_widgetGroup2widget>.GetInstance().GetModelList(model);
            // A group with no links returns -1 and deletes nothing.
            if (rpws == null || rpws.Count < 1)
                return -1;

            foreach (var item in rpws)
            {
                if (item.widgetuuid == default(System.Guid))
                    continue;

                if (BLLGeneral<Widget>.GetInstance().GetModelByGuid(item.widgetuuid, "uuid") ==
                    null)
                    continue;

                // The single | evaluates both sides, so the link delete and the widget delete both
                // run, and either count below 1 returns -1. The link delete keys on widgetuuid, so
                // it removes this widget's links from every group.
                if (BLLGeneral<Relation_widgetGroup2widget>.GetInstance()
                        .DeleteByGuid(item.widgetuuid, "widgetuuid") < 1 |
                    BLLGeneral<Widget>.GetInstance().DeleteByGuid(item.widgetuuid, "uuid") < 1)
                    return -1;
            }
            return 1;
        }

        //WidgetModel by guid
        public WidgetData GetModelByGuid(System.Guid guid)
        {
            // The widget is looked up by its uuid column and passed straight to the WidgetData
            // constructor.
            return new WidgetData(BLLGeneral<Widget>.GetInstance().GetModelByGuid(guid, "uuid"));
        }

        public WidgetData GetModel(int id)
        {
            // Looks up the widget by its integer id instead of its uuid.
            return new WidgetData(BLLGeneral<Widget>.GetInstance().GetModel(id));
        }

        public bool IsExistedByGuid(System.Guid gid)
        {
            // Checks the uuid column of the widget table.
            return BLLGeneral<Widget>.GetInstance().IsExistedByGuid(gid, "uuid");
        }
    }
}
