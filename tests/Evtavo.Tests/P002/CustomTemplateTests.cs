using System;
using System.Collections.Generic;
using System.Linq;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Tests.P022;
using Evtavo.ViPlex.Express.PlayList.ViewModel.CustomTmp;
using Xunit;

namespace Evtavo.Tests.P002
{
    // A custom template designed on a 960x540 page is saved by the template picker (TmpMainWindowViewModel)
    // to the template folder, is listed when the picker opens again, and picked on a 1920x1080 program it adds a page
    // and its windows, scaled to the program and kept inside it; saving it again replaces its index entry.
    [Collection("P022 local database")]
    public class CustomTemplateTests
    {
        [Fact]
        public void SavedTemplateIsListedAndAddsItsWindowsScaledToTheProgram()
        {
            Assert.Equal("Split|Page|WidgetContainer 0,0,960,1080|WidgetContainer 960,540,960,540|1 entry",
                LocalDatabaseRun.Run(SaveAndUse));
        }

        private static WidgetContainerData Window(int z, string x, string y, string w, string h)
        {
            var container = new WidgetContainerData { zOrder = z };
            container.layout = new layout { screenWidth = 960, screenHeight = 540, x = x, y = y, width = w, height = h };
            return container;
        }

        private static void SaveAndUse()
        {
            var template = new PlayListData { uuid = Guid.NewGuid(), name = "Split", width = 960, height = 540 };
            var page = new SceneData { page = new PageData() };
            template.sceneItems.Add(page);
            // Stacked last in the list but first by z-order; the second window reaches past the page's edge.
            page.page.widgetContainers.Add(Window(2, "480", "270", "600", "300"));
            page.page.widgetContainers.Add(Window(1, "0", "0", "480", "540"));
            new TmpMainWindowViewModel { Width = 960, Height = 540 }.SaveTemplate(template);

            var picker = new TmpMainWindowViewModel { Width = 1920, Height = 1080 };
            var added = new List<string>();
            picker.AddWidget = (type, layout) => added.Add(layout == null ? type.ToString()
                : $"{type} {layout.x},{layout.y},{layout.width},{layout.height}");
            var item = picker.Templates.Single();
            picker.OnUseTemplateCommand(item);

            picker.SaveTemplate(template);
            var reopened = new TmpMainWindowViewModel();
            LocalDatabaseRun.Result($"{item.Name}|{string.Join("|", added)}|{reopened.Templates.Count} entry");
        }
    }
}
