/*
 * Maps Relation_playlist2scene to nova_relation_playlist2scene. Id, the two desktop timestamps and
 * isdelete are excluded from every query DapperExtensions builds for it.
 */
using System;
using DapperExtensions.Mapper;
using Evtavo.Platform.Source.DBModel;

namespace Evtavo.Platform.Model.Mapper
{
    /// <summary>
    /// 节目列表下场景对应Mapper
    /// </summary>
    [Serializable]
    public class Relation_playlist2sceneMapper : ClassMapper<Relation_playlist2scene>
    {
        public Relation_playlist2sceneMapper()
        {
            Table("nova_relation_playlist2scene");
            Map(f => f.Id).Ignore();
            Map(f => f.desktop_createdTime).Ignore();
            Map(f => f.desktop_updateTime).Ignore();
            Map(f => f.isdelete).Ignore();

            // uuid must be filled by the caller; with KeyType.Assigned nothing is generated on
            // insert.
            Map(f => f.uuid).Key(KeyType.Assigned);
            AutoMap();
        }
    }
}
