/*
 * Maps Relation_scene2page to nova_relation_scene2page. Id, both desktop timestamps and isdelete
 * are ignored, so only the remaining properties reach the table.
 */
using System;
using DapperExtensions.Mapper;
using Evtavo.Platform.Source.DBModel;

namespace Evtavo.Platform.Model.Mapper
{
    /// <summary>
    /// 场景下页面对应关系Mapper
    /// </summary>
    [Serializable]
    public class Relation_scene2pageMapper : ClassMapper<Relation_scene2page>
    {
        public Relation_scene2pageMapper()
        {
            Table("nova_relation_scene2page");
            Map(f => f.Id).Ignore();
            Map(f => f.desktop_createdTime).Ignore();
            Map(f => f.desktop_updateTime).Ignore();
            Map(f => f.isdelete).Ignore();

            // The caller supplies uuid, which serves as the key for gets, updates and deletes.
            Map(f => f.uuid).Key(KeyType.Assigned);
            AutoMap();
        }
    }
}
