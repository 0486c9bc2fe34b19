/*
 * Maps Relation_widgetContainer2widget to nova_relation_widgetContainer2widget. Id, both desktop
 * timestamps and isdelete are ignored, keeping them out of every generated statement.
 */
using System;
using DapperExtensions.Mapper;
using Evtavo.Platform.Source.DBModel;

namespace Evtavo.Platform.Model.Mapper
{
    /// <summary>
    /// 组件Container下组件对应关系Mapper
    /// </summary>
    [Serializable]
    public class Relation_widgetContainer2widgetMapper : ClassMapper<Relation_widgetContainer2widget>
    {
        public Relation_widgetContainer2widgetMapper()
        {
            Table("nova_relation_widgetContainer2widget");
            Map(f => f.Id).Ignore();
            Map(f => f.desktop_createdTime).Ignore();
            Map(f => f.desktop_updateTime).Ignore();
            Map(f => f.isdelete).Ignore();

            // uuid is the caller-assigned key. AutoMap below then picks up every property not yet
            // configured.
            Map(f => f.uuid).Key(KeyType.Assigned);
            AutoMap();
        }
    }
}
