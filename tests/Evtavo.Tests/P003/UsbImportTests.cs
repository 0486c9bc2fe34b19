/*
 * Builds a throwaway drive folder that holds a Base64-encoded JSON command file and one folder per
 * program, runs the USB import and export classes against it, and compares their results with
 * expected strings. LayOut writes the drive. The first two tests put its path in the P003_DRIVE
 * environment variable, because the argument-less methods handed to LocalDatabaseRun.Run read it
 * from there and report one pipe-separated string through LocalDatabaseRun.Result. Listed renders
 * the import screen's programs as Name:IsSelected pairs. Every test deletes the drive folder in a
 * finally block, so a failed assertion still removes it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Model.Bll.Interaction;
using Evtavo.Platform.Model.JsonModel.USBProgram;
using Evtavo.Tests.P022;
using Newtonsoft.Json;
using Xunit;

namespace Evtavo.Tests.P003
{
    // A USB drive (here a folder) holds nova\command.json (Base64 JSON) and a folder per program
    // under nova\program. The export settings pick the program that plays and how the terminal takes it (copy and
    // overwrite, with the terminal's password); the import screen lists the programs (1.x; 2.x are schedules).
    // (Importing the programs themselves loads PlayListData/SceneData, whose WPF fields Mono cannot load.)
    [Collection("P022 local database")]
    public class UsbImportTests
    {
        [Fact]
        public void ProgramsListedAndThePlayingOneSwitched()
        {
            // Hall starts as the playing program, and Week, at version 2.0, is a schedule that the
            // program list leaves out and ScheduleImportBLL reports.
            string drive = LayOut(new ProgramInfo { Name = "Lobby", Identifier = "u-1", Url = "Lobby", Version = "1.0" },
                new ProgramInfo { Name = "Hall", Identifier = "u-2", Url = "Hall", Version = "1.0", IsPlay = true },
                new ProgramInfo { Name = "Week", Identifier = "u-3", Url = "Week", Version = "2.0" });
            Environment.SetEnvironmentVariable("P003_DRIVE", drive);
            try
            {
                // Traced: before the switch the list is Lobby:False Hall:True; the export returns
                // True; afterwards the list is Lobby:True Hall:False; Lobby is marked to import
                // and overwrite; the one authenticated user is admin with pw-3; the schedule list
                // is still Week.
                Assert.Equal("Lobby:False Hall:True|True|Lobby:True Hall:False|True True admin pw-3|Week", LocalDatabaseRun.Run(ListAndSwitch));
            }
            finally
            {
                Directory.Delete(drive, true);
            }
        }

        // Choosing the program to play on the import screen keeps the drive's schedules (2.x) in the command file.
        [Fact]
        public void PlayingProgramChosenOnImportKeepsTheSchedules()
        {
            string drive = LayOut(new ProgramInfo { Name = "Lobby", Identifier = "u-1", Url = "Lobby", Version = "1.0" },
                new ProgramInfo { Name = "Week", Identifier = "u-3", Url = "Week", Version = "2.0" });
            Environment.SetEnvironmentVariable("P003_DRIVE", drive);
            try
            {
                // The expected string holds True for the choice, Lobby now selected as the only
                // listed program, and Week still read back as a schedule.
                Assert.Equal("True|Lobby:True|Week", LocalDatabaseRun.Run(ChooseOnImport));
            }
            finally
            {
                Directory.Delete(drive, true);
            }
        }

        // The import that sends programs to a screen lists the drive's programs too.
        [Fact]
        public void ProgramsListedForAScreen()
        {
            string drive = LayOut(new ProgramInfo { Name = "Lobby", Identifier = "u-1", Url = "Lobby", Version = "1.0" });
            try
            {
                // The null-conditional and the empty-array fallback turn a missing list into an
                // empty string, so the assertion fails on a comparison instead of throwing.
                Assert.Equal("Lobby", string.Join(" ", new PlaylistImportBLL(null, drive, new ScreenProtoModel { Sn = "SN-1", User = "admin", Passwd = "123456" })
                    .GetProgramDataListByJsonFile()?.Select(p => p.ProgramName) ?? new string[0]));
            }
            finally
            {
                Directory.Delete(drive, true);
            }
        }

        // A command file that is empty has no program to play: choosing one, on import or export, changes nothing.
        [Fact]
        public void PlayingProgramChosenOnAnEmptyCommandFileIsNotSet()
        {
            string drive = LayOut(new ProgramInfo { Name = "Lobby", Identifier = "u-1", Url = "Lobby", Version = "1.0" });
            // Overwrites the command file that LayOut wrote and leaves the program folder in
            // place, so only the empty command file differs from the listing test.
            File.WriteAllText(Path.Combine(drive, "nova", "command.json"), "");
            try
            {
                Assert.Equal("False False", new PlaylistImportBLL(drive).SetPlayingProgram("u-1") + " "
                    + new PlaylistExportBLL(drive).SetPlayingProgram("u-1", ExportOprKey.PlayCopyAndCover));
            }
            finally
            {
                Directory.Delete(drive, true);
            }
        }

        private static void ChooseOnImport()
        {
            string drive = Environment.GetEnvironmentVariable("P003_DRIVE");
            var import = new PlaylistImportBLL(drive);
            bool chosen = import.SetPlayingProgram("u-1");
            // The three results are joined with pipes in a fixed order, so one string comparison
            // checks them all; a null schedule read falls back to an empty name list.
            LocalDatabaseRun.Result(chosen + "|" + Listed(import) + "|"
                + string.Join(" ", new ScheduleImportBLL(drive).GetJsonFileData()?.ProgramInfos.Select(p => p.Name) ?? new string[0]));
        }

        private static string LayOut(params ProgramInfo[] programs)
        {
            // A fresh GUID in the folder name keeps separate runs from sharing a drive.
            string drive = Path.Combine(Path.GetTempPath(), "p003-usb-" + Guid.NewGuid().ToString("N"));
            foreach (var program in programs)
                Directory.CreateDirectory(Path.Combine(drive, "nova", "program", program.Url));
            // The command file lists every program passed in, with its flags as given, written as
            // Base64 of the UTF-8 JSON, the same encoding that ListAndSwitch decodes.
            var command = new USBProgramJsonModel { ProgramInfos = programs.ToList() };
            File.WriteAllText(Path.Combine(drive, "nova", "command.json"),
                Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(command))));
            return drive;
        }

        private static string Listed(PlaylistImportBLL import)
        {
            // The same import object, reused after the export rewrites the file, reports the new
            // selection, as the expected string shows.
            return string.Join(" ", import.GetProgramDataListByJsonFile().Select(p => p.ProgramName + ":" + p.IsSelected));
        }

        private static void ListAndSwitch()
        {
            string drive = Environment.GetEnvironmentVariable("P003_DRIVE");
            var import = new PlaylistImportBLL(drive);
            string before = Listed(import);
            // Makes Lobby (u-1) the playing program with copy-and-overwrite and the terminal
            // password pw-3.
            bool switched = new PlaylistExportBLL(drive).SetPlayingProgram("u-1", ExportOprKey.PlayCopyAndCover, "pw-3");
            // Reads the command file back by reversing LayOut's encoding, to check the flags and
            // the user that the export wrote.
            var command = JsonConvert.DeserializeObject<USBProgramJsonModel>(Encoding.UTF8.GetString(
                Convert.FromBase64String(File.ReadAllText(Path.Combine(drive, "nova", "command.json")))));
            var lobby = command.ProgramInfos.First(p => p.Identifier == "u-1");
            // Single fails the run unless the export left exactly one authenticated user.
            var user = command.AuthenticUserInfos.Single();
            LocalDatabaseRun.Result(before + "|" + switched + "|" + Listed(import) + $"|{lobby.IsImport} {lobby.IsOverride} {user.UserName} {user.PassWord}"
                + "|" + string.Join(" ", new ScheduleImportBLL(drive).GetJsonFileData().ProgramInfos.Select(p => p.Name)));
        }
    }
}
