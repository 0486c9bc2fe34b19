using System;
using System.IO;
using DaemonService;
using Xunit;

namespace Evtavo.Tests.P005
{
    // The player update backs the player folder up into temp\<folder>; when the installer cannot be run
    // (here: no Windows session API), the update copies that backup back over the player folder.
    [Collection("Daemon")]
    public class UpdaterTests
    {
        [Fact]
        public void FailedLaunchRestoresTheBackedUpFolder()
        {
            string root = Path.Combine(Path.GetTempPath(), "p005-" + Guid.NewGuid().ToString("N"));
            string player = Path.Combine(root, "Vnnox player");
            Directory.CreateDirectory(Path.Combine(player, "bin"));
            File.WriteAllText(Path.Combine(player, "bin", "player.dat"), "old");
            string setup = Path.Combine(root, "setup.exe");
            File.WriteAllText(setup, "installer");
            try
            {
                new Updater(new UpdateInfo { workingDirectory = Path.Combine(player, "bin"), upgradeFilePath = setup }).Update();
                Assert.Equal("old", File.ReadAllText(Path.Combine(player, "bin", "player.dat")));
                Assert.True(File.Exists(Path.Combine(root + "\\temp\\", "Vnnox player", "bin", "player.dat")));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
