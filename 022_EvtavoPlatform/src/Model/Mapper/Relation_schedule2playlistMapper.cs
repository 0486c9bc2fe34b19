/*
 * Maps Relation_schedule2playlist to nova_relation_schedule2playlist. Id, the desktop creation and
 * update timestamps and isdelete stay out of the column list.
 */
using System;
using DapperExtensions.Mapper;
using Evtavo.Platform.Source.DBModel.Model;

namespace Evtavo.Platform.Model.Mapper
{
    /// <summary>
    /// 定时计划下节目列表对应Mapper
    /// </summary>
    [Serializable]
    public class Relation_schedule2playlistMapper : ClassMapper<Relation_schedule2playlist>
    {
        public Relation_schedule2playlistMapper()
        {
            Table("nova_relation_schedule2playlist");
            Map(f => f.Id).Ignore();

            Map(f => f.desktop_createdTime).Ignore();
            Map(f => f.desktop_updateTime).Ignore();
            Map(f => f.isdelete).Ignore();
            // The key is assigned by the caller, so an insert fails to identify the row unless
            // uuid is set first.
            Map(f => f.uuid).Key(KeyType.Assigned);
            AutoMap();
        }
    }
}
