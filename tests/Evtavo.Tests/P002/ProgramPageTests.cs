using System.Collections.Generic;
using System.Linq;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Tests.P022;
using Xunit;

namespace Evtavo.Tests.P002
{
    // A new one-page program gets a picture and a text widget and a page schedule, is saved as
    // the editor saves it (PlayListModelBLL.AddOrUpdate), gets another schedule and is saved again (the update
    // path), and is reopened as the editor opens it (GetModelByGuid). (The new-program dialog names its page from
    // the language resources, which need WPF, so the program is made here as the dialog makes it.)
    [Collection("P022 local database")]
    public class ProgramPageTests
    {
        [Fact]
        public void NewProgramIsSavedEditedAndReopenedWithTheSameContent()
        {
            Assert.Equal("1 1|Lobby 1920x1080 front hall|1 page 20:00:00-23:00:00 [0 0 20 ? * 6,7]"
                + "|Lobby1 PICTURE lobby.png z1 5000ms [0,0,960,540]|Text1 ARCH_TEXT Welcome z2 10000ms [0,540,1920,540]",
                LocalDatabaseRun.Run(SaveEditReopen));
        }

        private static WidgetData Widget(string name, MediaTypeEnum type, string source, int z, long duration, string x, string y, string w, string h)
        {
            return new WidgetData
            {
                name = name, type = type.ToString(), dataSource = source, zOrder = z, duration = duration, repeatCount = 1,
                layout = new layout { x = x, y = y, width = w, height = h, screenWidth = 1920, screenHeight = 1080 }
            };
        }

        private static List<constraints> Schedule(string start, string end, string cron)
        {
            return new List<constraints> { new constraints { startTime = start, endTime = end, cron = new List<string> { cron } } };
        }

        private static void SaveEditReopen()
        {
            var program = new PlayListData { name = "Lobby", width = 1920, height = 1080, desc = "front hall", pickPolicy = "ORDER" };
            var page = new SceneData { name = "Page1", orderNumber = 1, page = new PageData { name = "Page1" } };
            program.sceneItems.Add(page);
            page.constraints = Schedule("08:00:00", "18:00:00", "0 0 8 ? * 1,2,3,4,5");
            page.page.widgets.Add(Widget("Lobby1", MediaTypeEnum.PICTURE, "lobby.png", 1, 5000, "0", "0", "960", "540"));
            page.page.widgets.Add(Widget("Text1", MediaTypeEnum.ARCH_TEXT, "Welcome", 2, 10000, "0", "540", "1920", "540"));
            int saved = PlayListModelBLL.GetInstance().AddOrUpdate(ref program);

            page.constraints = Schedule("20:00:00", "23:00:00", "0 0 20 ? * 6,7");
            int resaved = PlayListModelBLL.GetInstance().AddOrUpdate(ref program);

            var reopened = PlayListModelBLL.GetInstance().GetModelByGuid(program.uuid);
            var scene = reopened.sceneItems.Single();
            var c = scene.constraints.Single();
            LocalDatabaseRun.Result($"{saved} {resaved}|{reopened.name} {reopened.width}x{reopened.height} {reopened.desc}"
                + $"|{reopened.sceneItems.Count} page {c.startTime}-{c.endTime} [{string.Join(",", c.cron)}]|"
                + string.Join("|", scene.page.widgets.OrderBy(x => x.zOrder).Select(x =>
                    $"{x.name} {x.type} {x.dataSource} z{x.zOrder} {x.duration}ms [{x.layout.x},{x.layout.y},{x.layout.width},{x.layout.height}]")));
        }
    }
}
