/*
 * Checks the JSON that PlayCoreJsonPath becomes through iJsonConvert: its properties are written
 * under the camel-case keys planlistPath, mediaPath and pluginPath, and JSON with those keys reads
 * back into the same properties.
 */
using System.Collections.Generic;
using Evtavo.Platform.JsonConvert;
using Evtavo.Play;
using Xunit;

namespace Evtavo.Tests.P017
{
    // PreviewBLL.StartPlay hands the native player a PlayCoreJsonPath as JSON.
    public class PlayCoreJsonPathTests
    {
        [Fact]
        public void PlayJsonForProgramNamesPlanlistAndMediaAsThePlayerReadsThem()
        {
            // Filled as StartPlay fills it for the program folder D:\Prog.
            var path = new PlayCoreJsonPath { PlanlistPath = @"D:\Prog" + "\\planlist.json", MediaPath = new List<string> { @"C:\Personal" + "\\Media" } };
            // Each backslash in a path appears doubled in the JSON string, and the unset
            // PluginPath is written out as null rather than left out.
            Assert.Equal(@"{""planlistPath"":""D:\\Prog\\planlist.json"",""mediaPath"":[""C:\\Personal\\Media""],""pluginPath"":null}",
                iJsonConvert.SerializeObject(path));
        }

        [Fact]
        public void PlayerJsonKeysReadBackAndUnsetKeysStayNull()
        {
            var path = iJsonConvert.DeserializeObject<PlayCoreJsonPath>(@"{""planlistPath"":""p.json"",""mediaPath"":[""m1"",""m2""]}");
            Assert.Equal("p.json", path.PlanlistPath);
            Assert.Equal(new[] { "m1", "m2" }, path.MediaPath);
            // A key absent from the JSON leaves its property null.
            Assert.Null(path.PluginPath);
        }
    }
}
