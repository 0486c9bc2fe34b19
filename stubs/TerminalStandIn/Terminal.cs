// Plain stand-in for the LED terminal: what it keeps (values set, files, account, logins), shared by TCP and gateway.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace TerminalStandIn
{
    /// <summary>
    /// Every value the program sets is kept as the JSON text it sent, under its key (TCP "what/type", gateway path),
    /// and a read of that key returns it; nothing is answered that was not sent, but for what a terminal reports from the start (Initial).
    /// </summary>
    internal class Terminal
    {
        public string Sn, Name, User, Password, Product, Platform;
        public int Width, Height, TcpPort, SyssetPort, GatewayPort, FtpPort, SyssetFtpPort;
        /// <summary>
        /// The folder the FTP service keeps what it receives in (Ftp), null without one.
        /// </summary>
        public string FtpRoot;
        public readonly Programs Programs;

        private readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        private readonly HashSet<string> tokens = new HashSet<string>();
        private readonly List<string> logins = new List<string>();
        private JObject address = new JObject();
        private readonly Dictionary<string, bool> apps = new Dictionary<string, bool>();
        private readonly object gate = new object();

        /// <summary>
        /// What a terminal reports before anything is set, under its TCP key and its gateway key: USB debugging off (22/6),
        /// the HDMI output's supported resolutions (22/8) and the current one among them (22/7), the output following the
        /// HDMI source (39/5, auto), one play service, running (22/11, name → running), and RS-485 not in use (22/10, 2 as the
        /// emergency page sends it).
        /// </summary>
        private static readonly string[][] Initial =
        {
            new[] { "tcp/22/6", "gw/terminal/emergency/v1/otg/state", "{\"IsEnable\":false}" },
            new[] { "tcp/22/8", "gw/terminal/core/v1/video/source/inside/support/resolution/list", "[\"1920x1080@60\",\"1280x720@60\",\"3840x2160@30\"]" },
            new[] { "tcp/22/7", "gw/terminal/core/v1/video/source/inside/current/resolution", "{\"resolutionValue\":\"1920x1080@60\",\"displayModel\":4}" },
            new[] { "tcp/39/5", "gw/terminal/core/v1/video/source/resolution/adapt", "{\"mode\":2}" },
            new[] { "tcp/22/11", "gw/terminal/emergency/v1/service/list", "{\"com.example.playservice\":true}" },
            new[] { "tcp/22/10", "gw/terminal/emergency/v1/serial/485", "{\"value\":2}" },
        };

        public Terminal()
        {
            Programs = new Programs(this);
            foreach (var value in Initial)
            {
                values[value[0]] = values[value[1]] = value[2];
            }
        }

        public string Read(string key)
        {
            lock (gate) return values.TryGetValue(key, out var v) ? v : null;
        }

        public void Write(string key, string value)
        {
            lock (gate) values[key] = value;
        }

        /// <summary>
        /// A file uploaded over the gateway, else one received over FTP (the path taken from the FTP folder).
        /// </summary>
        public byte[] ReadFile(string path)
        {
            lock (gate) if (path != null && files.TryGetValue(path, out var v)) return v;
            var received = path == null || FtpRoot == null ? null : System.IO.Path.Combine(FtpRoot, path.TrimStart('/'));
            return received != null && System.IO.File.Exists(received) ? System.IO.File.ReadAllBytes(received) : null;
        }

        public void WriteFile(string path, byte[] data)
        {
            lock (gate) files[path] = data;
        }

        /// <summary>
        /// Login body {username, password, ...} (HttpLoginParameter); the reply is read as LoginResultParameter
        /// {sn, username, validition, logined, loginedUsernames}, plus the gateway's token when asked.
        /// </summary>
        public JObject Login(string body, bool withToken)
        {
            var request = Parse(body);
            var username = (string)request["username"];
            lock (gate)
            {
                bool valid = username == User && (string)request["password"] == Password;
                if (valid) logins.Add(username);
                var reply = new JObject
                {
                    ["sn"] = Sn, ["username"] = username, ["validition"] = valid, ["logined"] = valid,
                    ["loginedUsernames"] = new JArray(logins.Distinct().ToArray())
                };
                if (valid && withToken)
                {
                    var token = Guid.NewGuid().ToString("N");
                    tokens.Add(token);
                    reply["token"] = token;
                }
                return reply;
            }
        }

        public void Logout(string username)
        {
            lock (gate) logins.Remove(username);
        }

        public bool IsToken(string token)
        {
            lock (gate) return token != null && tokens.Contains(token);
        }

        /// <summary>
        /// UserInfo {username, password (old), newPassword}: the new password holds from the next login on.
        /// </summary>
        public bool ChangePassword(string body)
        {
            var request = Parse(body);
            lock (gate)
            {
                if ((string)request["username"] != User || (string)request["password"] != Password) return false;
                Password = (string)request["newPassword"];
                return true;
            }
        }

        /// <summary>
        /// User info {aliasName, registerAddress}: read with no body; a body renames the terminal (the discovery
        /// reply then carries the new name) and keeps its address.
        /// </summary>
        public JObject UserInfo(string body)
        {
            lock (gate)
            {
                if (body != null)
                {
                    var request = Parse(body);
                    Name = (string)request["aliasName"] ?? Name;
                    address = request["registerAddress"] as JObject ?? address;
                    return null;
                }
                return new JObject { ["aliasName"] = Name, ["registerAddress"] = address.DeepClone() };
            }
        }

        /// <summary>
        /// Starts or stops the play service {name} in the list kept under listKey (22/11 or service/list); false when the list has no such name.
        /// </summary>
        public bool PlayService(string listKey, string body, bool start)
        {
            var name = (string)Parse(body)["name"];
            lock (gate)
            {
                var list = Parse(Read(listKey));
                if (name == null || list[name] == null) return false;
                list[name] = start;
                Write(listKey, list.ToString(Newtonsoft.Json.Formatting.None));
                return true;
            }
        }

        /// <summary>
        /// Apps (gateway /terminal/emergency/v1/..., TCP as TcpServer maps them): "upgrade" installs each task's file, uploaded over the gateway
        /// (found by the end of its path) or, for "/cache/app.apk", app.apk received by FTP, as the package named by the file (running when startupAfterInstalled); "sys/advance/app/all" and "running/app" list them
        /// ({appInfos:[{packageName, label}]}); "start/app", "stop/app" and "uninstallApp/app" take {packageName}.
        /// Other paths are not handled; null answers a missing file or app.
        /// </summary>
        public JToken App(string op, string body, out bool handled)
        {
            var request = Parse(body);
            handled = true;
            lock (gate)
            {
                switch (op)
                {
                    case "upgrade":
                        foreach (var task in request["tasks"] ?? new JArray())
                        {
                            var source = (string)task["source"];
                            if (source == null || !files.Keys.Any(f => f.EndsWith(source))
                                && !(source.StartsWith("/cache/") && ReadFile(source.Substring("/cache".Length)) != null)) return null;
                            apps[System.IO.Path.GetFileNameWithoutExtension(source)] = (bool?)task["startupAfterInstalled"] ?? false;
                        }
                        return new JObject();
                    case "sys/advance/app/all":
                    case "running/app":
                        return new JObject
                        {
                            ["appInfos"] = new JArray(apps.Where(a => op == "sys/advance/app/all" || a.Value)
                                .Select(a => new JObject { ["packageName"] = a.Key, ["label"] = a.Key }))
                        };
                    case "start/app":
                    case "stop/app":
                    case "uninstallApp/app":
                        var name = (string)request["packageName"];
                        if (name == null || !apps.ContainsKey(name)) return null;
                        if (op == "uninstallApp/app") apps.Remove(name);
                        else apps[name] = op == "start/app";
                        return new JObject();
                }
            }
            handled = false;
            return null;
        }

        /// <summary>
        /// The play log folder (TCP 53/5/1, 004's ModelMediaLog): its path as the terminal names it ("/mnt" is the FTP root,
        /// so the logs are at /sdcard/playlog over FTP) and the log files kept there.
        /// </summary>
        public string PlayLogPath()
        {
            lock (gate)
            {
                return new JObject
                {
                    ["url"] = "/mnt/sdcard/playlog",
                    ["logList"] = new JArray(files.Keys.Where(f => f.StartsWith("/sdcard/playlog/")).Select(System.IO.Path.GetFileName).ToArray())
                }.ToString(Newtonsoft.Json.Formatting.None);
            }
        }

        /// <summary>
        /// The task array (004's RequestData / TaskModelT {taskArray:[{type, action, status, errorCode, data}]}): each task comes
        /// back with status 1 (done); a read (action 5) gets the data last sent under its type, any other action keeps its data.
        /// </summary>
        public string Tasks(string body)
        {
            var tasks = Parse(body)["taskArray"] as JArray ?? new JArray();
            foreach (var task in tasks.OfType<JObject>())
            {
                var key = "task/" + task["type"];
                if ((int?)task["action"] == 5)
                {
                    var value = Read(key);
                    task["data"] = value == null ? null : JToken.Parse(value);
                }
                else if (task["data"] != null && task["data"].Type != JTokenType.Null)
                {
                    Write(key, task["data"].ToString(Newtonsoft.Json.Formatting.None));
                }
                task["status"] = 1;
            }
            return new JObject { ["taskArray"] = tasks }.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// The discovery reply (004's SearchResultParameter).
        /// </summary>
        public string SearchReply(bool syssetOnly)
        {
            lock (gate)
            {
                return new JObject
                {
                    ["sn"] = Sn, ["productName"] = Product, ["platform"] = Platform, ["width"] = Width, ["height"] = Height,
                    ["aliasName"] = Name, ["key"] = "", ["tcpPort"] = TcpPort, ["ftpPort"] = FtpPort, ["syssetTcpPort"] = SyssetPort,
                    ["syssetFtpPort"] = SyssetFtpPort, ["logined"] = logins.Count > 0, ["loginedUsernames"] = new JArray(logins.Distinct().ToArray()),
                    ["privacy"] = false, ["terminalEntrancePortHttps"] = GatewayPort, ["terminalEntrancePortWebSocket"] = 0,
                    ["apkName"] = syssetOnly ? "SystemSetting" : "ScreenService"
                }.ToString(Newtonsoft.Json.Formatting.None);
            }
        }

        internal static JObject Parse(string body)
        {
            try
            {
                return JObject.Parse(string.IsNullOrEmpty(body) ? "{}" : body);
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return new JObject();
            }
        }
    }
}
