/*
 * Builds programs the way the editor and its dialogs do and drives them through the platform's BLL
 * singletons and view models. Each scenario runs inside LocalDatabaseRun.Run, reports one
 * pipe-separated string through LocalDatabaseRun.Result, and the test compares that string with
 * the expected text. Temporary pictures and videos go to the system temp folder under fresh GUID
 * names. The two culture scenarios set the thread's CurrentCulture to de-DE and put the saved
 * culture back in finally. The weather scenarios reach HefengWeather's private reply handler by
 * reflection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Evtavo.Platform.BLL.MediaDataBLL.WeatherMedia;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper.ThriftHelper;
using Evtavo.Platform.Source.Bll.Convert;
using Evtavo.Platform.Model.Bll.PlayListEditBLL;
using Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess;
using Evtavo.Platform.Model.JsonModel.WeatherMedia;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Tests.P022;
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using Xunit;

namespace Evtavo.Tests.P002
{
    // The editor's data. A program is made as the new-program dialog makes it (PlayList_InfoViewModel.CreatePlayList);
    // the widgets get what the editor gives them (the canvas controls themselves need WPF). Without WPF's resources a text
    // reads as its key.
    [Collection("P022 local database")]
    public class EditorDataTests
    {
        /// <summary>
        /// Writes only the eight bytes given to a fresh .png path in the temp folder and returns
        /// that path; both callers delete the file when they are done.
        /// </summary>
        private static string Picture()
        {
            // Format "N" gives 32 hex digits without hyphens, so every call gets a new file name
            // and runs do not overwrite each other.
            string file = Path.Combine(Path.GetTempPath(), "p002-" + Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(file, new byte[] { 0x89, 0x50, 0x4E, 0x47, 5, 6, 7, 8 });
            return file;
        }

        // A picture (on top of the page, as the editor gives it) and a weather widget (with its default
        // lines) are saved and reopened; the weather widget is read as the editor puts it on its canvas, and the program is
        // exported. (Exporting widget metadata needs WPF's FlowDocument at hand, so the exported page holds the picture.)
        [Fact]
        public void PictureAndWeatherProgramIsSavedAndExported()
        {
            // Expected, in order: Add's return of 1, the weather widget's default Regular lines
            // with newlines turned into commas, its five labels read as resource keys, then the
            // export's success flag and the first exported window's widget type and z-order.
            Assert.Equal("1|PLMWeather_Weather$w,PLMWeather_Temperature$t,PLMWeather_WindPower$b,PLMWeather_Humidity$h,PLMWeather_CurTemperature$c"
                + "|PLMWeather_Weather PLMWeather_Temperature PLMWeather_WindPower PLMWeather_Humidity PLMWeather_CurTemperature|True PICTURE z1",
                LocalDatabaseRun.Run(SaveAndExport));
        }

        private static void SaveAndExport()
        {
            // PersonalFolder is pointed at the config folder before any widget is built from a
            // file or the program is exported.
            ConfigFileManager.SetKeyAndValue("PersonalFolder", ConfigFileManager.ConfigPath);
            // CreatePlayList gives a program whose first scene already holds a page; the widgets
            // below are added to that page.
            var program = PlayList_InfoViewModel.CreatePlayList("Lobby", 1920, 1080, null);
            var page = program.sceneItems[0].page;
            string file = Picture();
            // The widget built from the file has its zOrder and layout overwritten, so it lies
            // under the weather widget (z 1 vs 2) in the top-left 960x540 quarter of the 1920x1080
            // program.
            var picture = WidgetDataOperationBLL.GetInstance().InitWidgetDataByFilePath(file, MediaTypeEnum.PICTURE);
            picture.zOrder = 1;
            picture.layout.Setxyzwh("0", "0", "960", "540");
            page.widgets.Add(picture);
            var weather = new WeatherMediaInfo();
            // Fills the default Regular lines that the expected string shows after the program has
            // been saved and read back.
            weather.initRegularContents();
            // The nested initializer layout = { ... } sets members on the layout object the new
            // WidgetData already holds rather than assigning a new one; it places the weather
            // widget at y 540, just below the picture.
            page.widgets.Add(new WidgetData { name = "Weather1", type = MediaTypeEnum.SIMPLE_WEATHER.ToString(), metadata = weather, zOrder = 2,
                duration = 10, repeatCount = 1, filesize = 1024, layout = { x = "0", y = "540", width = "256", height = "80" } });
            int saved = PlayListModelBLL.GetInstance().Add(ref program);

            // Reads the program back by uuid, so every later check runs on what the database
            // stored, not on the objects built above.
            var reopened = PlayListModelBLL.GetInstance().GetModelByGuid(program.uuid);
            var widgets = reopened.sceneItems[0].page.widgets;
            var shown = widgets.Single(w => w.type == MediaTypeEnum.SIMPLE_WEATHER.ToString());
            // The labels read below are taken after this call, as the editor prepares the widget
            // for its canvas.
            WidgetDataOperationBLL.GetInstance().SetWeatherBingingValue(shown);
            var info = (WeatherMediaInfo)shown.metadata;
            // With the weather widget removed, only the picture widget is left, so
            // widgetContainers[0] in the exported file is the picture's window.
            widgets.Remove(shown);
            // As PlaylistExportBLL writes the program's file (its own start needs WPF's WaitingBox).
            var export = new ConvertToJSONFile { FolderPath = Path.Combine(ConfigFileManager.ConfigPath, "usb", "Lobby") };
            bool exported = export.WritePlaylist(out string path, reopened, true, true);
            // The recursive-descent path $.. finds the first widgetContainers entry wherever it
            // sits in the file's nesting.
            var container = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(path)).SelectToken("$..widgetContainers[0]");
            // Regular's newlines become commas, so the multi-line text fits into one field of the
            // pipe-separated result.
            LocalDatabaseRun.Result($"{saved}|{info.Regular.Replace("\n", ",")}"
                + $"|{info.WeatherLable} {info.TemperatureLable} {info.WindPowerLable} {info.HumidityLable} {info.CurTempLable}"
                + $"|{exported} {container.SelectToken("contents.widgets[0].type")} z{container["zOrder"]}");
            File.Delete(file);
        }

        // The check the editor runs on a new video reads each video's codec; a video of another codec differs.
        [Fact]
        public void VideoOfAnotherCodecIsToldApart()
        {
            // Two clips are made with identical libx264 and yuv420p arguments and one with mpeg4,
            // so the same codec is read twice and a different one once.
            string h264 = Video("libx264 -pix_fmt yuv420p"), h264Again = Video("libx264 -pix_fmt yuv420p"), mpeg4 = Video("mpeg4");
            try
            {
                FFmpegHelper.TryGetVideoDecodeType(h264, out string first);
                FFmpegHelper.TryGetVideoDecodeType(h264Again, out string same);
                FFmpegHelper.TryGetVideoDecodeType(mpeg4, out string other);
                Assert.Equal("h264 h264 mpeg4", $"{first} {same} {other}");
            }
            finally
            {
                // Runs even when the assertion fails, so the three clips never stay behind in the
                // temp folder.
                foreach (string file in new[] { h264, h264Again, mpeg4 })
                    File.Delete(file);
            }
        }

        /// <summary>
        /// Makes a one-second 64x48 clip at 5 frames per second from ffmpeg's lavfi testsrc source;
        /// codec is appended after -c:v, so it can carry extra options such as -pix_fmt.
        /// </summary>
        private static string Video(string codec)
        {
            string file = Path.Combine(Path.GetTempPath(), "p002-" + Guid.NewGuid().ToString("N") + ".mp4");
            // ffmpeg is started directly, without the shell, so it must be found on the path;
            // WaitForExit blocks until the clip is written before the path is returned. The path
            // is quoted so a temp folder with spaces still works.
            Process.Start(new ProcessStartInfo("ffmpeg", "-v error -f lavfi -i testsrc=duration=1:size=64x48:rate=5 -c:v " + codec + " \"" + file + "\"")
                { UseShellExecute = false }).WaitForExit();
            return file;
        }

        // The new program's page plays every day, so its week schedule shows it on each day of this week.
        [Fact]
        public void NewProgramPageGivesItsWeekSchedule()
        {
            // DayOfWeek counts Sunday as 0, so subtracting it lands on this week's Sunday: on a
            // Wednesday (3) it goes back 3 days, and on a Sunday it stays on today.
            DateTime sunday = DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek);
            // Expected: the Sunday~Saturday range, the first header's title and date and the last
            // header's title, one schedule row, and seven visible cells, each showing the page's
            // key with a whole-day time.
            Assert.Equal($"({sunday:yyyy-MM-dd}~{sunday.AddDays(6):yyyy-MM-dd}) Sunday {sunday:yyyy-MM-dd} Saturday|1 row|"
                + string.Join(",", Enumerable.Repeat("PlayList_Edit_Page1 00:00 - 23:59", 7)), LocalDatabaseRun.Run(WeekSchedule));
        }

        private static void WeekSchedule()
        {
            var program = PlayList_InfoViewModel.CreatePlayList("Lobby", 1920, 1080, null);
            PlayListModelBLL.GetInstance().Add(ref program);
            // playListModel is set before Loaded runs, because Loaded fills DateStr, HeaderList
            // and ASchedulList from it.
            var schedule = new SchedulInfoVM { playListModel = PlayListModelBLL.GetInstance().GetModelByGuid(program.uuid) };
            schedule.Loaded.Execute(null);
            // Only visible cells are joined; a cell with several times joins them with semicolons.
            LocalDatabaseRun.Result($"{schedule.DateStr} {schedule.HeaderList[0].Title} {schedule.HeaderList[0].Date} {schedule.HeaderList[6].Title}"
                + $"|{schedule.ASchedulList.Count} row|" + string.Join(",", schedule.ASchedulList[0].AWeekSchedul.Where(c => c.Visible)
                    .Select(c => c.PageName + " " + string.Join(";", c.TimeList))));
        }

        // A new widget and a new page take the shipped default duration until the setting dialog saves another.
        [Fact]
        public void NewWidgetTakesTheShippedDefaultDuration()
        {
            // Before the save, the widget, the dialog and a new page all read 10; after Duration
            // 25 is saved, a newly built widget and a new program's page both read 25.
            Assert.Equal("10 10 page 10|25 page 25", LocalDatabaseRun.Run(DefaultDuration));
        }

        private static void DefaultDuration()
        {
            string file = Picture();
            long shipped = WidgetDataOperationBLL.GetInstance().InitWidgetDataByFilePath(file, MediaTypeEnum.PICTURE).duration;
            // The dialog's change callback is an empty lambda here; only the saved duration is
            // read back.
            var dialog = new DefaultTimeSpanSettingViewModel { groupInfoChanged = d => { } };
            // Captured before any save, so the second half of the result shows only what
            // SaveCommand changed.
            string before = $"{shipped} {dialog.Duration} page {PlayList_InfoViewModel.CreatePlayList("A", 64, 32, null).sceneItems[0].duration}";
            dialog.Duration = 25;
            dialog.SaveCommand.Execute(null);
            // The same file is built into a widget again, so the only change from the earlier read
            // is the saved setting.
            long saved = WidgetDataOperationBLL.GetInstance().InitWidgetDataByFilePath(file, MediaTypeEnum.PICTURE).duration;
            LocalDatabaseRun.Result($"{before}|{saved} page {PlayList_InfoViewModel.CreatePlayList("B", 64, 32, null).sceneItems[0].duration}");
            File.Delete(file);
        }

        // Deleting a program from the list removes its rows, also those of a page that holds nothing.
        [Fact]
        public void ProgramWithAnEmptyPageIsDeletedWhole()
        {
            // Expected: before the delete, 1 playlist, 2 scenes, 2 pages and 1 widget; after it,
            // all six tables, the two relation tables included, count 0.
            Assert.Equal("1 playlist 2 scenes 2 pages 1 widget|0 0 0 0 0 0", LocalDatabaseRun.Run(DeleteProgram));
        }

        private static void DeleteProgram()
        {
            var program = PlayList_InfoViewModel.CreatePlayList("Lobby", 1920, 1080, null);
            // Only the first scene of this second program is used and moved into the first
            // program; the second program itself is never saved.
            var second = PlayList_InfoViewModel.CreatePlayList("x", 1920, 1080, null).sceneItems[0];
            // The widget goes onto the second page, which leaves the first program's own page
            // empty.
            second.page.widgets.Add(new WidgetData { name = "Text1", type = MediaTypeEnum.ARCH_TEXT.ToString(), dataSource = "Welcome", zOrder = 1 });
            program.sceneItems.Add(second);
            PlayListModelBLL.GetInstance().Add(ref program);
            // Evaluated twice, before and after the delete; the six counts are playlists, scenes,
            // pages, widgets, scene-to-page and page-to-widget relations.
            Func<string> rows = () => $"{new PlaylistDataAccess().Count()} {new SceneDataAccess().Count()} {new PageDataAccess().Count()} "
                + $"{new WidgetDataAccess().Count()} {new Relation_scene2pageAccess().Count()} {new Relation_page2widgetAccess().Count()}";
            string before = rows();
            PlayListModelBLL.GetInstance().DeleteByPlaylistGuid(program.uuid, program.name);
            // Only the first four counts of the earlier read are reported; the result also checks
            // that all six later ones are 0.
            var counts = before.Split(' ');
            LocalDatabaseRun.Result($"{counts[0]} playlist {counts[1]} scenes {counts[2]} pages {counts[3]} widget|{rows()}");
        }

        // A weather widget first filled in Fahrenheit and then switched to Celsius shows the service's Celsius values.
        [Fact]
        public void WeatherFirstShownInFahrenheitSwitchesBackToCelsius()
        {
            Assert.Equal("50℉~77℉ 68℉|10℃~25℃ 20℃", LocalDatabaseRun.Run(SwitchWeatherUnit));
        }

        private static void SwitchWeatherUnit()
        {
            var info = new WeatherMediaInfo { CityNewCode = "US0001", Language = "en", TemperatureUnit = TemperatureUnit.Fahrenheit };
            var weather = new HefengWeather(info);
            // The reply handler is private and reached by reflection; the JSON holds Celsius
            // values, converted here because the unit is Fahrenheit: 10 becomes 50, 25 becomes 77
            // and 20 becomes 68.
            typeof(HefengWeather).GetMethod("OnGetResultFromhf", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(weather, new object[] {
                "{\"code\":21000001,\"weather\":{\"weather\":\"Sunny\",\"temp\":\"20\",\"tempMin\":\"10\",\"tempMax\":\"25\",\"humidity\":\"40\",\"windDirection\":\"N\",\"windSpeed\":\"5\"}}" });
            string fahrenheit = info.Temperature + " " + info.CurTemperature;
            info.TemperatureUnit = TemperatureUnit.Celsius;
            // The unit is switched first, so ConvertFToC yields 10℃~25℃ and 20℃ again.
            weather.ConvertFToC();
            LocalDatabaseRun.Result(fahrenheit + "|" + info.Temperature + " " + info.CurTemperature);
        }

        // On a machine whose culture writes a decimal comma, a fractional Fahrenheit value (11℃ is 51.8℉) is still shown.
        [Fact]
        public void WeatherInFahrenheitOnADecimalCommaCulture()
        {
            // Continuing the example, 21℃ is 69.8℉, and the expected text shows whole degrees:
            // 51.8 as 52 and 69.8 as 70.
            Assert.Equal("52℉~70℉ 70℉", LocalDatabaseRun.Run(FahrenheitOnDecimalComma));
        }

        private static void FahrenheitOnDecimalComma()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE writes a decimal comma, so any text parsing or formatting that follows the
            // thread culture reads 51.8 differently.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var info = new WeatherMediaInfo { CityNewCode = "US0001", Language = "en", TemperatureUnit = TemperatureUnit.Fahrenheit };
                typeof(HefengWeather).GetMethod("OnGetResultFromhf", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new HefengWeather(info), new object[] {
                    "{\"code\":21000001,\"weather\":{\"weather\":\"Sunny\",\"temp\":\"21\",\"tempMin\":\"11\",\"tempMax\":\"21\",\"humidity\":\"40\",\"windDirection\":\"N\",\"windSpeed\":\"5\"}}" });
                LocalDatabaseRun.Result(info.Temperature + " " + info.CurTemperature);
            }
            finally
            {
                // The saved culture is restored even if the handler throws, so later tests on this
                // thread keep their culture.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        // On a decimal-comma culture a fold screen's window one and a half screens across is placed on the second row, halfway across.
        [Fact]
        public void FoldWindowOnADecimalCommaCulture()
        {
            Assert.Equal("True 50% 100%", LocalDatabaseRun.Run(FoldOnDecimalComma));
        }

        private static void FoldOnDecimalComma()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                // The 3840x1080 program is two 1920-wide real screens folded once; the window's x
                // of 2880 is 1920 plus 960, past the first screen.
                var program = PlayList_InfoViewModel.CreatePlayList("Fold", 3840, 1080, null);
                var page = program.sceneItems[0].page;
                page.border = new Border { Fold = new Evtavo.Platform.Model.JsonModel.FoldModel { Count = 1, Orientation = "VERTICAL", RealWidth = 1920, RealHeight = 1080 } };
                page.widgets.Add(new WidgetData { name = "Text1", type = MediaTypeEnum.ARCH_TEXT.ToString(), dataSource = "Welcome", zOrder = 1,
                    layout = { x = "2880", y = "0", width = "960", height = "540" } });
                // The export writes into its own fold folder under the config path, apart from the
                // other export's usb folder.
                var export = new ConvertToJSONFile { FolderPath = Path.Combine(ConfigFileManager.ConfigPath, "fold") };
                bool written = export.WritePlaylist(out string path, program);
                // Expected x 50% (960 of 1920) and y 100%, which puts the window on the second row
                // halfway across.
                var layout = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(path)).SelectToken("$..widgetContainers[0].layout");
                LocalDatabaseRun.Result($"{written} {layout["x"]} {layout["y"]}");
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
