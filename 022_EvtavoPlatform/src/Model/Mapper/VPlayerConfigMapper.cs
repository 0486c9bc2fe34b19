/*
 * Maps the player Config class to the table "config".
 */
using DapperExtensions.Mapper;
using Evtavo.Platform.Model.DBModel.VPlayer;

namespace Evtavo.Platform.Model.Mapper
{
    /// <summary>
    /// VPlayerMapper
    /// </summary>
    public class VPlayerConfigMapper : ClassMapper<Config>
    {
        public VPlayerConfigMapper()
        {
            Table("config");
            Map(f => f.uuid).Ignore();
            Map(f => f.desktop_createdTime).Ignore();
            Map(f => f.desktop_updateTime).Ignore();
            Map(f => f.isdelete).Ignore();
            Map(f => f.Id).Ignore();
            // An identity key is generated by the database, so the caller leaves _id unset on
            // insert. uuid, Id, both timestamps and isdelete are excluded above.
            Map(f => f._id).Key(KeyType.Identity);
            AutoMap();
        }
    }
}
