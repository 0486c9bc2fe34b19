/*
 * Maps Page to the nova_page table for DapperExtensions. Id is left out, and uuid is a key the
 * caller must assign before insert.
 */
using DapperExtensions.Mapper;
using Evtavo.Platform.Model.Mapper;
using Evtavo.Platform.Source.DBModel;

namespace Evtavo.Platform.Model.Mapper
{
    /// <summary>
    /// 页面Mapper
    /// </summary>
    public class PageMapper : ClassMapper<Page>
    {
        public PageMapper()
        {
            Table("nova_page");
            Map(f => f.Id).Ignore();
            Map(f => f.uuid).Key(KeyType.Assigned);

            // AutoMap comes last, so it maps only the properties not already configured above.
            AutoMap();
        }
    }
}
