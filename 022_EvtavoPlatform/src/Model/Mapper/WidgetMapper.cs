/*
 * Maps Widget to nova_widget. Id and IsLoadingInfo are ignored and uuid is the caller-assigned
 * key.
 */
using DapperExtensions.Mapper;
using Evtavo.Platform.Source.DBModel;

namespace Evtavo.Platform.Model.Mapper
{
    /// <summary>
    /// 组件信息Mapper
    /// </summary>
    public class WidgetMapper : ClassMapper<Widget>
    {
        public WidgetMapper()
        {
            Map(f => f.Id).Ignore();

            Map(f => f.IsLoadingInfo).Ignore();

            // The table name may be set among the Map calls. Only AutoMap has to come last.
            Table("nova_widget");

            Map(f => f.uuid).Key(KeyType.Assigned);
            AutoMap();
        }
    }
}
