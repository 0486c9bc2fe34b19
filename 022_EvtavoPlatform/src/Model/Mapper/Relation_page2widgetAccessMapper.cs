/*
 * Maps Relation_page2widget to nova_relation_page2widget. Id, both desktop timestamps and isdelete
 * are ignored, so DapperExtensions never reads or writes them for this table.
 */
using System;
using DapperExtensions.Mapper;
using Evtavo.Platform.Source.DBModel;

namespace Evtavo.Platform.Model.Mapper
{
    /// <summary>
    /// 页面与组件关系Mapper
    /// </summary>
    [Serializable]
    public class Relation_page2widgetAccessMapper : ClassMapper<Relation_page2widget>
    {
        public Relation_page2widgetAccessMapper()
        {
            Table("nova_relation_page2widget");
            Map(f => f.Id).Ignore();
            Map(f => f.desktop_createdTime).Ignore();
            Map(f => f.desktop_updateTime).Ignore();
            Map(f => f.isdelete).Ignore();

            // Assigned key: the caller sets uuid before insert, because no value is generated.
            Map(f => f.uuid).Key(KeyType.Assigned);
            AutoMap();
        }
    }
}
