/*
 * Seeds Material rows through BLLGeneral<Material>, builds a UC_MaterialViewModel and loads it,
 * then drives the search key, the group selection and the pager commands. Each step's list
 * contents or page numbers are joined with "|" into one string handed to LocalDatabaseRun.Result,
 * and each fact compares the string that LocalDatabaseRun.Run returns.
 */
using System.Linq;
using Evtavo.Platform.BLL;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Tests.P022;
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using Xunit;

namespace Evtavo.Tests.P002
{
    // The media library page (UC_MaterialViewModel) lists the stored media a page at a time and narrows
    // the list as the search box and the group tree change, through BLLGeneral<Material> on the local database.
    [Collection("P022 local database")]
    public class MediaLibraryTests
    {
        [Fact]
        public void MediaListIsFilteredByNameAndGroup()
        {
            // "3 of 3" is the full list; "lobby" matches both Lobby files whatever their case, 2
            // in total; group 3 with the key still "lobby" has nothing, so key and group narrow
            // the list together; "o'n" in group 3 then finds O'Neil.jpg.
            Assert.Equal("3 of 3|lobby.png,Lobby-night.mp4 of 2|none in group 3|O'Neil.jpg",
                LocalDatabaseRun.Run(FilterMedia));
        }

        [Fact]
        public void MediaListPagesByThirty()
        {
            // 31 rows at 30 a page give 2 pages: page 1 holds 30, page 2 holds 1, a further
            // NextPage stays on page 2, and FirstPage returns to 30 on page 1.
            Assert.Equal("30 on 1 of 2|1 on 2|1 on 2|30 on 1", LocalDatabaseRun.Run(PageMedia));
        }

        private static void PageMedia()
        {
            var media = BLLGeneral<Material>.GetInstance();
            // One row more than a full page of 30, so the second page holds exactly one.
            for (int i = 0; i < 31; i++)
                media.Add(new Material { FileName = "clip" + i + ".mp4", CustomGroup = 2 });
            var vm = new UC_MaterialViewModel();
            vm.OnLoadCommand(null);
            var pager = vm.PaginationModel;
            // The current page is read from the pager's SelectBuilder, the page count from the
            // pager itself.
            string first = $"{vm.MaterialList.Count} on {pager.SelectBuilder.PagingCurrentPage} of {pager.PageCount}";
            pager.NextPage.Execute(null);
            string second = $"{vm.MaterialList.Count} on {pager.SelectBuilder.PagingCurrentPage}";
            // There is no third page.
            pager.NextPage.Execute(null);
            string still = $"{vm.MaterialList.Count} on {pager.SelectBuilder.PagingCurrentPage}";
            pager.FirstPage.Execute(null);
            LocalDatabaseRun.Result($"{first}|{second}|{still}|{vm.MaterialList.Count} on {pager.SelectBuilder.PagingCurrentPage}");
        }

        private static void FilterMedia()
        {
            var media = BLLGeneral<Material>.GetInstance();
            media.Add(new Material { FileName = "lobby.png", CustomGroup = 2 });
            media.Add(new Material { FileName = "Lobby-night.mp4", CustomGroup = 2 });
            media.Add(new Material { FileName = "O'Neil.jpg", CustomGroup = 3 });

            var vm = new UC_MaterialViewModel();
            vm.OnLoadCommand(null);
            // TotalItemsCount counts matching rows on all pages, not only those in MaterialList.
            string all = $"{vm.MaterialList.Count} of {vm.PaginationModel.TotalItemsCount}";

            // Only the property is set; the expected string shows the list is refiltered without
            // any command being run.
            vm.SearchKey = "lobby";
            string byName = string.Join(",", vm.MaterialList.Select(x => x.FileName)) + " of " + vm.PaginationModel.TotalItemsCount;

            // The group is chosen by a Material_customgroup with Id 3, the group O'Neil.jpg was
            // stored under.
            vm.OnSelectedItemChanged(new Material_customgroup { Id = 3, name = "Menus" });
            string inGroup = vm.MaterialList.Count == 0 ? "none in group 3" : "found in group 3";

            // A quote in the key stays inside the SQL string.
            vm.SearchKey = "o'n";
            LocalDatabaseRun.Result($"{all}|{byName}|{inGroup}|" + string.Join(",", vm.MaterialList.Select(x => x.FileName)));
        }
    }
}
