/*
 * Maps Scene to nova_scene with uuid as a caller-assigned key and Id left unmapped.
 */
using DapperExtensions.Mapper;
using Evtavo.Platform.Source.DBModel;

namespace Evtavo.Platform.Model.Mapper
{
    /// <summary>
    /// 场景Mapper
    /// </summary>
    public class SceneMapper : ClassMapper<Scene>
    {
        public SceneMapper()
        {
            Table("nova_scene");
            Map(f => f.Id).Ignore();
            Map(f => f.uuid).Key(KeyType.Assigned);
            // Runs after the explicit maps so it does not override them.
            AutoMap();
        }
    }
}
