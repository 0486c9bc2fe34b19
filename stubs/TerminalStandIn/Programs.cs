// Plain stand-in for the LED terminal: its programs (transfer, list, the spot and its revoke), kept from what it is sent.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace TerminalStandIn
{
    /// <summary>
    /// 004's PlaySolutionManager commands, by TCP what/action/type or gateway path (007's URL). A transfer (30/9/3)
    /// is accepted: media go to "program/media", the play files to "program/&lt;identifier&gt;" (gateway upload or FTP).
    /// Its end (30/13/3) reads the plan named by planListUrl among the files received, and refuses one that has not
    /// arrived: a plan whose play solution holds the spot item (id 88888888) becomes the spot (30/5/4, revoked by
    /// 30/11/4), any other the program of that identifier in the list (30/5/1), playing when playImmediately.
    /// </summary>
    internal class Programs
    {
        private const int ERR_NOT_EXISTED = 19, SPOT_ITEM = 88888888;
        private const string Play = "/terminal/core/v1/play/";
        private static readonly Dictionary<string, string> Paths = new Dictionary<string, string>
        {
            [Play + "transfer/start"] = "30/9/3", [Play + "transfer/end"] = "30/13/3", [Play + "program/list"] = "30/5/1",
            [Play + "spots"] = "30/5/4", [Play + "spots/revoke"] = "30/11/4"
        };
        private readonly Terminal terminal;
        private JObject spot;

        /// <summary>
        /// The programs listed, as ProgramInfosData's programInfos {identifier, name, thumbnailUrl, statusCode (PlayState:
        /// 0 stopped, 1 paused, 2 playing)}; lock it to change one.
        /// </summary>
        public readonly List<JObject> List = new List<JObject>();

        public Programs(Terminal terminal)
        {
            this.terminal = terminal;
        }

        /// <summary>
        /// False when the command (what/action/type or gateway path) is none of these; else its reply, or an error code.
        /// </summary>
        public bool Answer(string command, string body, out JToken reply, out int error)
        {
            reply = null;
            error = 0;
            var request = Terminal.Parse(body);
            lock (List)
            {
                switch (Paths.TryGetValue(command, out var code) ? code : command)
                {
                    case "30/9/3":
                        var solution = request["solutions"] ?? new JObject();
                        reply = new JObject
                        {
                            ["canTranster"] = true, ["uploadMediaUrl"] = "program/media", ["appliedInfos"] = new JObject
                            {
                                ["name"] = solution["name"], ["identifier"] = solution["identifier"], ["uploadUrl"] = "program/" + solution["identifier"], ["statusCode"] = 0
                            }
                        };
                        return true;
                    case "30/13/3":
                        var info = request["confirmedInfos"] ?? new JObject();
                        var planUrl = (string)info["planListUrl"] ?? "";
                        var plan = Read(planUrl);
                        if (plan == null)
                        {
                            error = ERR_NOT_EXISTED;
                            return true;
                        }
                        var folder = planUrl.Substring(0, planUrl.LastIndexOf('/') + 1);
                        if ((plan["playSolutions"] ?? new JArray()).Any(s => (Read(folder + s["fileName"])?["items"] ?? new JArray()).Any(i => (int?)i["id"] == SPOT_ITEM)))
                        {
                            spot = new JObject { ["name"] = info["name"], ["status"] = 1 };
                            return true;
                        }
                        List.RemoveAll(p => (string)p["identifier"] == (string)info["identifier"]);
                        List.Add(new JObject
                        {
                            ["identifier"] = info["identifier"], ["name"] = info["name"], ["thumbnailUrl"] = info["thumbnailUrl"],
                            ["statusCode"] = (bool?)request["playImmediately"] == true ? 2 : 0
                        });
                        return true;
                    case "30/5/1":
                        reply = new JObject { ["programInfos"] = new JArray(List.Select(p => p.DeepClone())) };
                        return true;
                    case "30/5/4":
                        reply = spot?.DeepClone();
                        return true;
                    case "30/11/4":
                        error = spot == null ? ERR_NOT_EXISTED : 0;
                        spot = null;
                        return true;
                }
            }
            return false;
        }

        private JObject Read(string path)
        {
            var file = terminal.ReadFile(path);
            return file == null ? null : Terminal.Parse(Encoding.UTF8.GetString(file).TrimStart('\uFEFF'));
        }
    }
}
