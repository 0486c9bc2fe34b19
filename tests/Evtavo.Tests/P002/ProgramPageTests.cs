using System;
using System.Collections.Generic;
using System.Linq;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Tests.P022;
using Xunit;

namespace Evtavo.Tests.P002
{
    // J02.2/J02.3/J02.17/J02.19: a new program (one page, as the new-program dialog makes it) gets a picture and a
    // text widget and a page schedule, is saved the way PlayListModelBLL saves each page (SceneModelBLL ->
    // PageModelBLL) and reopened the way the editor loads it (SceneModelBLL.GetModelListByPlaylistGuid).
    [Collection("P022 local database")]
    public class ProgramPageTests
    {
        [Fact]
        public void NewProgramWithPictureAndTextIsReopenedWithTheSameContent()
        {
            Assert.Equal("1|Page1 08:00:00-18:00:00 [0 0 8 ? * 1,2,3,4,5]|Lobby1 PICTURE lobby.png z1 5000ms [0,0,960,540]"
                + "|Text1 ARCH_TEXT Welcome z2 10000ms [0,540,1920,540]",
                LocalDatabaseRun.Run(SaveAndReopen));
        }

        [Fact]
        public void PageScheduleChangedIsSavedOverTheOldOne()
        {
            Assert.Equal("1|Page1 20:00:00-23:00:00 [0 0 20 ? * 6,7]|1 page 2 widgets", LocalDatabaseRun.Run(ChangeSchedule));
        }

        private static WidgetData Widget(string name, MediaTypeEnum type, string source, int z, long duration, string x, string y, string w, string h)
        {
            return new WidgetData
            {
                name = name, type = type.ToString(), dataSource = source, zOrder = z, duration = duration, repeatCount = 1,
                layout = new layout { x = x, y = y, width = w, height = h, screenWidth = 1920, screenHeight = 1080 }
            };
        }

        private static SceneData NewPage()
        {
            var scene = new SceneData { name = "Page1", orderNumber = 1, duration = 10000, page = new PageData { name = "Page1" } };
            scene.constraints = new List<constraints> { new constraints { startTime = "08:00:00", endTime = "18:00:00", cron = new List<string> { "0 0 8 ? * 1,2,3,4,5" } } };
            scene.page.widgets.Add(Widget("Lobby1", MediaTypeEnum.PICTURE, "lobby.png", 1, 5000, "0", "0", "960", "540"));
            scene.page.widgets.Add(Widget("Text1", MediaTypeEnum.ARCH_TEXT, "Welcome", 2, 10000, "0", "540", "1920", "540"));
            return scene;
        }

        /// <summary>As PlayListModelBLL.Add: the program row, then each page and its link.</summary>
        private static int Save(PlayListData program)
        {
            new PlaylistDataAccess().Insert(new Playlist(program));
            int saved = 1;
            foreach (var scene in program.sceneItems)
            {
                saved = Math.Min(saved, SceneModelBLL.GetInstance().AddOrUpdate(scene));
                new Relation_playlist2sceneDataAccess().Insert(new Relation_playlist2scene { playlistuuid = program.uuid, sceneuuid = scene.uuid });
            }
            return saved;
        }

        private static string Describe(SceneData scene)
        {
            var c = scene.constraints.Single();
            return $"{scene.name} {c.startTime}-{c.endTime} [{string.Join(",", c.cron)}]";
        }

        private static void SaveAndReopen()
        {
            var program = new PlayListData { name = "Lobby", width = 1920, height = 1080, pickPolicy = "ORDER" };
            program.sceneItems.Add(NewPage());
            int saved = Save(program);

            var page = SceneModelBLL.GetInstance().GetModelListByPlaylistGuid(program.uuid).Single();
            LocalDatabaseRun.Result(saved + "|" + Describe(page) + "|" + string.Join("|", page.page.widgets.OrderBy(x => x.zOrder).Select(x =>
                $"{x.name} {x.type} {x.dataSource} z{x.zOrder} {x.duration}ms [{x.layout.x},{x.layout.y},{x.layout.width},{x.layout.height}]")));
        }

        private static void ChangeSchedule()
        {
            var program = new PlayListData { name = "Lobby", width = 1920, height = 1080, pickPolicy = "ORDER" };
            program.sceneItems.Add(NewPage());
            Save(program);

            var page = SceneModelBLL.GetInstance().GetModelListByPlaylistGuid(program.uuid).Single();
            page.constraints = new List<constraints> { new constraints { startTime = "20:00:00", endTime = "23:00:00", cron = new List<string> { "0 0 20 ? * 6,7" } } };
            int updated = SceneModelBLL.GetInstance().AddOrUpdate(page);

            var again = SceneModelBLL.GetInstance().GetModelListByPlaylistGuid(program.uuid);
            LocalDatabaseRun.Result($"{updated}|{Describe(again.Single())}|{again.Count} page {again.Single().page.widgets.Count} widgets");
        }
    }
}
