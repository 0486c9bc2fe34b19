/*
 * Stores a program as playlist, scene, page, window and widget rows plus the relation rows between
 * them, writing all but the playlist row inside one RunInTransaction. It then walks the relations
 * back from the playlist name to rebuild the tree, and looks rows up by Guid through DALGeneral.
 * Another database test throws inside a transaction and checks that neither of its inserts stays.
 * Two tests without a database check the scene rule JSON and the scene duration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtavo.Platform.DAL;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Model.Dal.DapperExtensionsHelper.DataAccess;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.JsonModel;
using Xunit;

namespace Evtavo.Tests.P022
{
    // A program is stored as the playlist, scene, page, window and widget rows and
    // the relation rows between them (what PlayListModelBLL, SceneModelBLL, PageModelBLL and
    // WidgetContainerModelBLL write through 013's DAL), and read back the same way.
    [Collection("P022 local database")]
    public class PlayListTreeTests
    {
        [Fact]
        public void PlayListTreeSavedIsLoadedBackWhole()
        {
            // Clock is reached through the window, and Logo hangs directly off the page. "found"
            // also requires the transaction to have returned 1.
            Assert.Equal("Lobby 1920x1080|S1 10000 [08:00:00]|P1|W1 z2 d1 [10,20,300,200]:Clock PICTURE 5000 ok.png|Logo VIDEO|found",
                LocalDatabaseRun.Run(SaveAndLoadTree));
        }

        [Fact]
        public void TransactionThatFailsLeavesNoRows()
        {
            // The transaction is expected to return -1 and leave zero scene rows and zero
            // playlist-to-scene rows.
            Assert.Equal("-1 0 0", LocalDatabaseRun.Run(FailInTransaction));
        }

        // A scene's time rule saved without an end time reads back.
        [Fact]
        public void SceneRuleWithoutEndTimeReadsBack()
        {
            // The rule goes through serialize then deserialize with only startTime set, so a
            // missing end time must come back as null.
            var rules = iJsonConvert.DeserializeObject<List<constraints>>(iJsonConvert.SerializeObject(new List<constraints> { new constraints { startTime = "08:00:00" } }));
            Assert.Null(rules.Single().endTime);
        }

        // A scene lasts as long as its longest widget, also when a window has no contents or the page no window list.
        [Fact]
        public void SceneDurationIsLongestWidgetWithoutWindowContents()
        {
            var page = new PageData();
            page.widgets.Add(new WidgetData { duration = 5000 });
            page.widgets.Add(new WidgetData { duration = 12000 });
            page.widgetContainers.Add(new WidgetContainerData { contents = null });
            var scene = new SceneData { page = page };
            // The duration is the longest widget, 12000, not the sum 17000, even though one window
            // has null contents.
            Assert.Equal(12000, scene.GetSceneDuration());
            // With no window list at all the result stays 12000, so a null widgetContainers must
            // not stop the widget scan.
            page.widgetContainers = null;
            Assert.Equal(12000, scene.GetSceneDuration());
        }

        private static void SaveAndLoadTree()
        {
            var playlist = new Playlist { name = "Lobby", width = 1920, height = 1080, pickPolicy = "ORDER" };
            // Scene constraints and window layout are stored as JSON text columns and are
            // deserialized again when read back.
            var scene = new Scene { name = "S1", duration = 10000, orderNumber = 1,
                constraints = iJsonConvert.SerializeObject(new List<constraints> { new constraints { startTime = "08:00:00", endTime = "18:00:00" } }) };
            var page = new Page { name = "P1" };
            var window = new WidgetContainer { name = "W1", zOrder = 2, DuritionType = 1,
                layout = iJsonConvert.SerializeObject(new layout { x = "10", y = "20", width = "300", height = "200" }) };
            var clock = new Widget { name = "Clock", type = "PICTURE", duration = 5000, dataSource = "ok.png", zOrder = 1 };
            // Logo has no dataSource and is linked to the page, not the window, so it appears only
            // in the page-level part of the result.
            var logo = new Widget { name = "Logo", type = "VIDEO", duration = 8000 };

            var playlists = new PlaylistDataAccess();
            var scenes = new SceneDataAccess();
            var pages = new PageDataAccess();
            var windows = new WidgetContanterAccess();
            var widgets = new WidgetDataAccess();
            var playlist2scene = new Relation_playlist2sceneDataAccess();
            var scene2page = new Relation_scene2pageAccess();
            var page2widget = new Relation_page2widgetAccess();
            var window2widget = new Relation_widgetContainer2widgetAccess();

            // As PlayListModelBLL.Add: the playlist row, then the rest inside one transaction.
            playlists.Insert(playlist);
            // The int result is kept: the found check below expects 1 for a transaction that
            // completed.
            int saved = playlist2scene.RunInTransaction(() =>
            {
                scenes.Insert(scene);
                pages.Insert(page);
                // Each relation is built from the uuids of rows inserted before it in this block.
                scene2page.Insert(new Relation_scene2page { sceneuuid = scene.uuid, pageuuid = page.uuid });
                windows.Insert(window);
                // page2widget holds two kinds of rows. This one sets only widgetContaineruuid,
                // linking a window. The one for Logo sets only widgetuuid, leaving the other Guid
                // empty.
                page2widget.Insert(new Relation_page2widget { pageuuid = page.uuid, widgetContaineruuid = window.uuid });
                widgets.Insert(clock);
                window2widget.Insert(new Relation_widgetContainer2widget { widgetContaineruuid = window.uuid, widgetuuid = clock.uuid });
                widgets.Insert(logo);
                page2widget.Insert(new Relation_page2widget { pageuuid = page.uuid, widgetuuid = logo.uuid });
                playlist2scene.Insert(new Relation_playlist2scene { playlistuuid = playlist.uuid, sceneuuid = scene.uuid });
            });

            // As GetModelByGuid / GetModelListByPlaylistGuid / GetModelBySceneGuid read it.
            var p = new PlaylistDataAccess().Select(x => x.name == "Lobby").Single();
            // Single() makes the read fail unless exactly one scene is linked to the playlist.
            var s = new Relation_playlist2sceneDataAccess().Select(x => x.playlistuuid == p.uuid)
                .Select(r => new SceneDataAccess().Select(x => x.uuid == r.sceneuuid).Single()).Single();
            var pageId = new Relation_scene2pageAccess().Select(x => x.sceneuuid == s.uuid).Single().pageuuid;
            var pg = new PageDataAccess().Select(x => x.uuid == pageId).Single();
            var links = new Relation_page2widgetAccess().Select(x => x.pageuuid == pg.uuid).ToList();
            // The window is the page link whose widgetContaineruuid is not the empty Guid.
            var w = new WidgetContanterAccess().Select(x => x.uuid == links.Single(l => l.widgetContaineruuid != Guid.Empty).widgetContaineruuid).Single();
            var inWindow = new Relation_widgetContainer2widgetAccess().Select(x => x.widgetContaineruuid == w.uuid)
                .Select(r => new WidgetDataAccess().Select(x => x.uuid == r.widgetuuid).Single()).ToList();
            // Widgets placed directly on the page are the links with a non-empty widgetuuid.
            var onPage = links.Where(l => l.widgetuuid != Guid.Empty)
                .Select(l => new WidgetDataAccess().Select(x => x.uuid == l.widgetuuid).Single()).ToList();
            var lay = iJsonConvert.DeserializeObject<layout>(w.layout);

            // The hand-written SQL (DALGeneral, BLLGeneral) finds the same rows by their Guid blobs.
            bool found = saved == 1 && DALGeneral<Page>.GetInstance().GetModelByGuid(page.uuid)?.name == "P1"
                && DALGeneral<Widget>.GetInstance().IsExistedByGuid(logo.uuid);

            LocalDatabaseRun.Result($"{p.name} {p.width}x{p.height}"
                + $"|{s.name} {s.duration} [{string.Join(",", iJsonConvert.DeserializeObject<List<constraints>>(s.constraints).Select(c => c.startTime))}]"
                + $"|{pg.name}"
                + $"|{w.name} z{w.zOrder} d{w.DuritionType} [{lay.x},{lay.y},{lay.width},{lay.height}]:"
                + string.Join(",", inWindow.Select(x => $"{x.name} {x.type} {x.duration} {x.dataSource}"))
                + "|" + string.Join(",", onPage.Select(x => $"{x.name} {x.type}"))
                + "|" + (found ? "found" : "missing"));
        }

        private static void FailInTransaction()
        {
            var scenes = new SceneDataAccess();
            var playlist2scene = new Relation_playlist2sceneDataAccess();
            // The callback throws after two inserts. Result below is only reached if
            // RunInTransaction catches the exception instead of letting it escape the domain call.
            int result = playlist2scene.RunInTransaction(() =>
            {
                scenes.Insert(new Scene { name = "half" });
                playlist2scene.Insert(new Relation_playlist2scene { playlistuuid = Guid.NewGuid() });
                throw new InvalidOperationException("the page could not be saved");
            });
            LocalDatabaseRun.Result($"{result} {scenes.Count()} {playlist2scene.Count()}");
        }
    }
}
