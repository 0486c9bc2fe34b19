/*
 * Drives program building and saving through the platform's BLL classes against the local
 * database: each database fact runs a parameterless static method through LocalDatabaseRun.Run,
 * which reports one string through LocalDatabaseRun.Result for the assertion. Beyond the picture
 * program, the facts cover a window's widget groups being saved, reloaded and removed, a group's
 * deletion taking its widgets along, the weekly schedule of a dated page, and loading the weather
 * city list twice. The schedule fact builds its PlayListData in memory and calls
 * ProgramScheduleBLL directly.
 */
using System;
using System.IO;
using System.Linq;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Bll.PlayListEditBLL;
using Evtavo.Platform.Source.Data;
using Evtavo.Tests.P022;
using Xunit;

namespace Evtavo.Tests.P003
{
    // A new program (one page, as the new-program dialog makes it) gets a picture from disk
    // through WidgetDataOperationBLL (copied into the media folder under its MD5 name), is saved through
    // PlayListModelBLL and read back from the database with its size.
    [Collection("P022 local database")]
    public class PlayListTests
    {
        [Fact]
        public void ProgramWithAPictureIsSavedAndLoaded()
        {
            // 1 is AddOrUpdate's result; True True means the stored dataSource equals the one
            // InitWidgetDataByFilePath gave and the copy exists under PersonalFolder\Media; 8 is
            // the size of the eight bytes written.
            Assert.Equal("1 Lobby 1920x1080 PICTURE True True 8", LocalDatabaseRun.Run(BuildSaveLoad));
        }

        // A window's widget group is read back with the page, and a group taken out of it stays out.
        [Fact]
        public void WindowGroupsAreLoadedAndRemoved()
        {
            // Each half is AddOrUpdate's result and the group count read back: 1 group after the
            // first save, 0 once the groups are cleared and saved again.
            Assert.Equal("1 1|1 0", LocalDatabaseRun.Run(SaveWindowGroups));
        }

        private static void SaveWindowGroups()
        {
            var page = Guid.NewGuid();
            var window = new WidgetContainerData { name = "W1", uuid = Guid.NewGuid() };
            window.contents.WidgetGroups.Add(new WidgetGroupData { name = "G1", uuid = Guid.NewGuid() });
            // This relation row ties the window to the page guid, which is how GetModelByPageGuid
            // finds it.
            new Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess.Relation_page2widgetAccess()
                .Insert(new Evtavo.Platform.Source.DBModel.Relation_page2widget { pageuuid = page, widgetContaineruuid = window.uuid });
            var windows = Evtavo.Platform.Source.Bll.ModelBLL.WidgetContainerModelBLL.GetInstance();
            // The same lambda saves and reloads, so both halves go through one path.
            Func<string> saveLoad = () => windows.AddOrUpdate(window) + " " + windows.GetModelByPageGuid(page).Single().contents.WidgetGroups.Count;
            string first = saveLoad();
            window.contents.WidgetGroups.Clear();
            LocalDatabaseRun.Result(first + "|" + saveLoad());
        }

        // Deleting a window's groups deletes the widgets in them too.
        [Fact]
        public void WindowGroupDeletedWithItsWidgets()
        {
            // 1 is the number DeleteByWidgetContainerGuid returned for the one group; False means
            // the Clock widget row is gone.
            Assert.Equal("1 False", LocalDatabaseRun.Run(DeleteWindowGroups));
        }

        private static void DeleteWindowGroups()
        {
            var window = new WidgetContainerData { name = "W1", uuid = Guid.NewGuid() };
            var group = new WidgetGroupData { name = "G1", uuid = Guid.NewGuid() };
            var clock = new Evtavo.Platform.Source.DBModel.Widget { name = "Clock", type = "PICTURE" };
            window.contents.WidgetGroups.Add(group);
            Evtavo.Platform.Source.Bll.ModelBLL.WidgetContainerModelBLL.GetInstance().AddOrUpdate(window);
            new Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess.WidgetDataAccess().Insert(clock);
            // This relation row is the link the group deletion follows to reach the widget.
            Evtavo.Platform.BLL.BLLGeneral<Evtavo.Platform.Source.DBModel.Relation_widgetGroup2widget>.GetInstance()
                .Add(new Evtavo.Platform.Source.DBModel.Relation_widgetGroup2widget { widgetGroupuuid = group.uuid, widgetuuid = clock.uuid });
            int deleted = Evtavo.Platform.Source.Bll.ModelBLL.WidgetGroupModelBLL.GetInstance().DeleteByWidgetContainerGuid(window.uuid);
            LocalDatabaseRun.Result(deleted + " " + Evtavo.Platform.BLL.BLLGeneral<Evtavo.Platform.Source.DBModel.Widget>.GetInstance().IsExistedByGuid(clock.uuid, "uuid"));
        }

        // A dated page that ends on the Sunday starting this week is shown on that Sunday.
        [Fact]
        public void PageEndingOnThisSundayIsInTheWeek()
        {
            // DayOfWeek counts Sunday as 0, so on a Wednesday (3) this goes back 3 days, and on a
            // Sunday it stays on today.
            string sunday = DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek).ToString("yyyy-MM-dd");
            var playList = new PlayListData();
            // P0 runs until 2099; P1 ends on that Sunday and is marked isNotForever.
            foreach (var c in new[] { new Evtavo.Platform.Source.JsonModel.constraints { startTime = "2000-01-01T08:00:00Z", endTime = "2099-01-01T18:00:00Z" },
                new Evtavo.Platform.Source.JsonModel.constraints { startTime = "2000-01-01T08:00:00Z", endTime = sunday + "T18:00:00Z", isNotForever = true } })
            {
                // Both pages use the same cron, matching every day of the week.
                c.cron = new System.Collections.Generic.List<string> { "0 0 0 ? * *" };
                // Names come from the count before adding, giving P0 then P1.
                playList.sceneItems.Add(new SceneData { page = new PageData { name = "P" + playList.sceneItems.Count },
                    constraints = new System.Collections.Generic.List<Evtavo.Platform.Source.JsonModel.constraints> { c } });
            }
            var week = new Evtavo.Platform.BLL.PlayListEditBLL.ProgramScheduleBLL { PlayListData = playList }.GetLoadScheduleData();
            // The test takes the first entry of AWeekSchedule as that Sunday, and P1 must still be
            // listed on the day its end date falls.
            Assert.Equal("P0,P1", string.Join(",", week.AWeekSchedule[0].PageInfoList.Select(x => x.PageName)));
        }

        // A city list file that ends with a line break is loaded, and loads again.
        [Fact]
        public void CityListEndingWithANewLineLoads()
        {
            // One entry after two loads: the second load does not append a second copy.
            Assert.Equal("1", LocalDatabaseRun.Run(LoadCities));
        }

        private static void LoadCities()
        {
            string dir = ConfigFileManager.ConfigPath + "\\File\\JsonFile";
            Directory.CreateDirectory(dir);
            // A single empty city entry, followed by the trailing line break under test.
            File.WriteAllText(dir + "\\CityList_EN.json", "{\"weatherList\":[{}]}\r\n");
            Evtavo.Platform.BLL.MediaDataBLL.WeatherMedia.CityInfoManager.LoadWeatherCity();
            Evtavo.Platform.BLL.MediaDataBLL.WeatherMedia.CityInfoManager.LoadWeatherCity();
            LocalDatabaseRun.Result(Evtavo.Platform.BLL.MediaDataBLL.WeatherMedia.CityInfoManager.CityInfo.CityListInfo.Count.ToString());
        }

        private static void BuildSaveLoad()
        {
            // The folder the user picks at the first start (StartModeSelectWindow).
            ConfigFileManager.SetKeyAndValue("PersonalFolder", ConfigFileManager.ConfigPath);
            // A unique temp name keeps repeated runs from sharing a file.
            string picture = Path.Combine(Path.GetTempPath(), "p003-" + Guid.NewGuid().ToString("N") + ".png");
            // Eight bytes, which later come back as OwnFileSize 8.
            File.WriteAllBytes(picture, new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3, 4 });
            var playList = new PlayListData { name = "Lobby", width = 1920, height = 1080, pickPolicy = "ORDER" };
            var scene = new SceneData { name = "Page1", orderNumber = 1, page = new PageData { name = "Page1" } };
            playList.sceneItems.Add(scene);
            var widget = WidgetDataOperationBLL.GetInstance().InitWidgetDataByFilePath(picture, MediaTypeEnum.PICTURE);
            scene.page.widgets.Add(widget);
            // playList is passed by ref; its uuid is read afterwards to reopen the program.
            int saved = PlayListModelBLL.GetInstance().AddOrUpdate(ref playList);
            var loaded = PlayListModelBLL.GetInstance().GetModelByGuid(playList.uuid);
            var w = loaded.sceneItems.Single().page.widgets.Single();
            // The copy is looked up by the name stored in the reloaded widget.
            bool copied = File.Exists(Path.Combine(ConfigFileManager.GetValueByKey("PersonalFolder"), "Media", w.dataSource));
            LocalDatabaseRun.Result($"{saved} {loaded.name} {loaded.width}x{loaded.height} {w.type} {w.dataSource == widget.dataSource} {copied} {loaded.OwnFileSize}");
            // Only the temp source is deleted; the copy in the media folder stays.
            File.Delete(picture);
        }
    }
}
