/*
 * Maps WidgetContainer to nova_widgetContainer, ignoring Id and using uuid as a caller-assigned
 * key.
 */
using DapperExtensions.Mapper;
using Evtavo.Platform.Source.DBModel;

namespace Evtavo.Platform.Model.Mapper
{
    /// <summary>
    /// 组件Container信息Mapper
    /// </summary>
    public class WidgetContainnerMapper : ClassMapper<WidgetContainer>
    {
        public WidgetContainnerMapper()
        {
            Table("nova_widgetContainer");
            Map(f => f.Id).Ignore();
            Map(f => f.uuid).Key(KeyType.Assigned);
            AutoMap();
        }
    }
}
