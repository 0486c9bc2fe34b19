/*
 * Maps Playlist to nova_playlist for DapperExtensions. Id is excluded, uuid is a caller-assigned
 * key, and the remaining properties are auto-mapped.
 */
using DapperExtensions.Mapper;
using Evtavo.Platform.Model.Mapper;
using Evtavo.Platform.Source.DBModel;

namespace Evtavo.Platform.Model.Mapper
{
    // 参考https://github.com/tmsmith/Dapper-Extensions/wiki/Mapping
    /// <summary>
    /// 节目列表Mapper
    /// </summary>
    public class PlaylistMapper : ClassMapper<Playlist>
    {
        public PlaylistMapper()
        {
            Table("nova_playlist");
            Map(f => f.Id).Ignore();
            Map(f => f.uuid).Key(KeyType.Assigned);
            // Must follow the explicit Map calls so those settings are kept.
            AutoMap();
        }
    }
}
