using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Bll;
using Evtavo.Platform.Model.Bll.Interaction;
using Evtavo.Platform.Model.Bll.ScreenControl;
using Evtavo.Platform.Model.JsonModel.USBProgram;
using Evtavo.Platform.Source.Data;
using Evtavo.Tests.P022;
using Evtavo.ViPlex.Express.PlayList.ViewModel.Interaction;
using Xunit;

namespace Evtavo.Tests.P002
{
    // A program exported to a folder (the export's run, PlaylistExportBLL) and then removed is listed
    // by the import window as the programs page fills it, which enables its Confirm; Confirm is handed on, and the
    // import's check finds the program's media and no program of its name. (The windows' first steps open WPF dialogs,
    // and the import's copy names WPF's Application, which Mono has not: the import stops there.)
    [Collection("P022 local database")]
    public class ImportTests
    {
        [Fact]
        public void ProgramExportedToAFolderIsImportedOnConfirm()
        {
            Assert.Equal("Lobby:True|True Confirm|Right", LocalDatabaseRun.Run(ExportAndImport));
        }

        private static void ExportAndImport()
        {
            var program = PublishTests.Program();
            string drive = Path.Combine(ConfigFileManager.TempFilePath, "usb");
            var exported = new ManualResetEventSlim();
            var export = new PlaylistExportBLL(new InteractionListener<FileTransfered>(r => { if (r.Type == CallBackTypeEnum.Complete) exported.Set(); }), drive);
            typeof(PlaylistExportBLL).GetMethod("StartRunAsyn", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(export, new object[] { new ObservableCollection<PlayListData> { program } });
            exported.Wait(10000);
            PlayListModelBLL.GetInstance().DeleteByPlaylistGuid(program.uuid, program.name);

            var import = new PlaylistImportBLL(drive);
            var window = new Playlist_ImportViewModel { ExportPath = drive };
            window.ProgramDataList = new ObservableCollection<ProgramData>(import.GetProgramDataListByJsonFile());
            string answer = null;
            window.CallBack = res => answer = res;
            bool enabled = window.IsEnableOpr;
            window.CallBackCommand.Execute("1");
            var repeated = new List<string>();
            var state = import.IsStart(new ObservableCollection<PlayListData>(PlayListModelBLL.GetInstance().GetModelList()), ref repeated);
            LocalDatabaseRun.Result(string.Join(" ", window.ProgramDataList.Select(p => p.ProgramName + ":" + p.IsSelected)) + $"|{enabled} {answer}|{state}");
        }

        // A program whose page holds a window without a border (a fold window has none) is exported like any other.
        [Fact]
        public void ProgramWithABorderlessWindowIsExported()
        {
            Assert.Equal("Lobby", LocalDatabaseRun.Run(ExportBorderlessWindow));
        }

        private static void ExportBorderlessWindow()
        {
            var program = PublishTests.Program();
            var window = new WidgetContainerData { name = "Window1", zOrder = 2, border = null };
            window.layout.Setxyzwh("0", "0", "960", "540");
            program.sceneItems[0].page.widgetContainers.Add(window);
            LocalDatabaseRun.Result(Export(program, Path.Combine(ConfigFileManager.TempFilePath, "usb")));
        }

        // An export started again for another drive writes there, under its nova folder.
        [Fact]
        public void ExportStartedAgainGoesToTheNewDrive()
        {
            Assert.Equal("Lobby True", LocalDatabaseRun.Run(ExportToAnotherDrive));
        }

        private static void ExportToAnotherDrive()
        {
            string drive = Path.Combine(ConfigFileManager.TempFilePath, "usb2");
            LocalDatabaseRun.Result(Export(PublishTests.Program(), Path.Combine(ConfigFileManager.TempFilePath, "usb"), drive)
                + " " + File.Exists(Path.Combine(drive, "nova", "command.json")));
        }

        // A program exported for a screen is written under the drive's nova folder, with the screen's backup permission.
        [Fact]
        public void ProgramExportedForAScreenIsWritten()
        {
            Assert.Equal("Lobby|SN-1 admin 123456", LocalDatabaseRun.Run(ExportForAScreen));
        }

        private static void ExportForAScreen()
        {
            var exported = new ManualResetEventSlim();
            var export = new PlaylistExportBLL(new InteractionListener<FileTransfered>(r => { if (r.Type == CallBackTypeEnum.Complete) exported.Set(); }),
                Path.Combine(ConfigFileManager.TempFilePath, "usb3"), new ScreenProtoModel { Sn = "SN-1", User = "admin", Passwd = "123456" });
            typeof(PlaylistExportBLL).GetMethod("StartRunAsyn", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(export, new object[] { new ObservableCollection<PlayListData> { PublishTests.Program() } });
            exported.Wait(10000);
            var user = FileManager.ObjectFromFileByBase64<USBProgramJsonModel>(Path.Combine(ConfigFileManager.TempFilePath, "usb3", "nova", "command.json"))?.AuthenticUserInfos.SingleOrDefault();
            LocalDatabaseRun.Result(string.Join(" ", export.GetProgramDataListByJsonFile()?.Select(p => p.ProgramName) ?? new string[0])
                + $"|{user?.Identifier} {user?.UserName} {user?.PassWord}");
        }

        private static string Export(PlayListData program, string drive, string restartDrive = null)
        {
            var exported = new ManualResetEventSlim();
            var export = new PlaylistExportBLL(new InteractionListener<FileTransfered>(r => { if (r.Type == CallBackTypeEnum.Complete) exported.Set(); }), drive);
            // The restart's dialogs need WPF, which Mono cannot load: here it goes no further than taking the new drive.
            if (restartDrive != null)
                try { export.ReStartExport(new ObservableCollection<PlayListData>(), restartDrive); } catch (TypeLoadException) { }
            typeof(PlaylistExportBLL).GetMethod("StartRunAsyn", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(export, new object[] { new ObservableCollection<PlayListData> { program } });
            exported.Wait(10000);
            return string.Join(" ", export.GetProgramDataListByJsonFile()?.Select(p => p.ProgramName) ?? new string[0]);
        }
    }
}
