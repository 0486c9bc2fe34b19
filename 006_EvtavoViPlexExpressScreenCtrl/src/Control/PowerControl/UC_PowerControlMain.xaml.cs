/*
 * Hosts a local HTML page in an embedded browser and points it at a WebSocket server. On load it
 * copies the page into the config folder if needed and reads IP, port, size and language settings
 * from config. PortIsUse then scans the output of Helper.RunCommand for TCP/UDP lines held by
 * other processes and moves the port until it is free, rewriting WebsocketConfig.json when it
 * moved. If the port changed, the server is started on the new address. The settings are appended
 * to the page URL as query parameters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.Control.PowerControl
{
    /// <summary>
    /// UC_PowerControlMain.xaml 的交互逻辑
    /// </summary>
    public partial class UC_PowerControlMain : UserControl
    {
        public UC_PowerControlMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Waiting box that CefWebBrowser_Loaded closes once the browser has loaded, if it is set
        /// and still visible.
        /// </summary>
        Views.View.WaitingBox wb = null;

        private void CefWebBrowser_Loaded(object sender, RoutedEventArgs e)
        {
            if (wb!=null)
            {
                if (wb.IsVisible)
                {
                    wb.Close();
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            string url = System.IO.Path.Combine(Evtavo.Platform.Global.ConfigFileManager.ConfigPath, "Html", "index.html");
            // The page ships beside the program and is copied into the user's folder once, as the database is.
            if (!System.IO.File.Exists(url))
                Evtavo.Platform.Global.FileManager.CopyFile(System.IO.Path.Combine(Evtavo.Platform.Global.ConfigFileManager.AppWorkPath, "Html", "index.html"), url);

            string ip = Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("IP", 2);
            string port = Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("Port", 2);

            // PortIsUse returns the same string when the port is free or the scan fails, so the
            // server start below runs only for a moved port.
            string newport=PortIsUse(port);

            if (port != newport)
            {
                string serverUrl = "ws://" + ip + ":" + newport;
                // Reassigned so the query string carries the port the server was started on, not
                // the configured one.
                port = newport;
                Evtavo.Platform.WebSocket.ServerApp.Startup.Start(serverUrl);
            }

            string minWidth = Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("MinWidth", 2);
            string minHeight = Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("MinHeight", 2);
            string currentLanguage = Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("CurrentLanguage", 0);

            url += "#/";
            url = url + "?IP=" + ip
                + "&Port=" + port
                + "&MinWidth=" + minWidth
                + "&MinHeight=" + minHeight
                + "&CurLang=" + currentLanguage;

            this.CefWebBrowser.Url = url;
        }
    

        public string PortIsUse(string Port)
        {
            // The current process id lets IsOccupy ignore sockets this program already holds.
            Process process = Process.GetCurrentProcess();
            int Pid = process.Id;

            Process p = null;
            // Counts port moves; any move makes the method rewrite the WebSocket config file
            // below.
            int j = 0;

            try
            {
                p = Evtavo.Platform.Global.Helper.RunCommand();
                Regex regex = new Regex("\\s+", RegexOptions.Compiled);
                string line;
                List<string> lines = new List<string>();
                while ((line = p.StandardOutput.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                for (int k = 0; k < lines.Count; k++)
                {
                    line = lines[k].Trim();
                    line = regex.Replace(line, ",");
                    string[] arr = line.Split(new char[] { ',' });
                    if ((!line.StartsWith("TCP")) && (!line.StartsWith("UDP")))
                    {
                        continue;
                    }
                    else
                    {
                        if (line.StartsWith("TCP") || line.StartsWith("UDP"))
                        {
                            bool res = false;
                            string startPort = Port;
                            // Up to ten steps of +10, each checked against this same line; e.g.
                            // 8081 held here becomes 8091 unless this line's address also contains
                            // ":8091".
                            for (int i = 0; i < 10; i++)
                            {
                                res = IsOccupy(arr, Port, Pid, line);

                                if (res)
                                {
                                    j++;
                                    Port = (Convert.ToInt32(Port) + 10).ToString();
                                }
                                else
                                {
                                    break;
                                }
                            }

                            // Still taken after ten steps: jump by 1000, cap at 65535, and fall
                            // back to 65535 if the jumped port is taken too.
                            if (res)
                            {
                                j++;
                                Port = (Convert.ToInt32(Port) + 1000).ToString();
                                if (Convert.ToInt32(Port) > 65535)
                                {
                                    Port = "65535";
                                }
                                res = IsOccupy(arr, Port, Pid, line);
                                if (res)
                                {
                                    Port = "65535";
                                }
                            }

                            // A moved port is checked again against every line.
                            if (Port != startPort)
                            {
                                k = -1;
                            }
                        }
                    }
                }

                if (j > 0)
                {
                    Evtavo.Platform.Global.ConfigFile con = new Evtavo.Platform.Global.ConfigFile()
                    {
                        Items = new List<Evtavo.Platform.Global.ConfigFileItem>()
                        {
                                        new Evtavo.Platform.Global.ConfigFileItem(){ ItemNameKey="IP",ItemValue="127.0.0.1"},
                                        new Evtavo.Platform.Global.ConfigFileItem(){ ItemNameKey="Port",ItemValue=Port},
                                        new Evtavo.Platform.Global.ConfigFileItem(){ ItemNameKey="MinWidth",ItemValue="718"},
                                        new Evtavo.Platform.Global.ConfigFileItem(){ ItemNameKey="MinHeight",ItemValue="1034"},
                        }
                    };

                    string path = System.IO.Path.Combine(Evtavo.Platform.Global.ConfigFileManager.ConfigPath, "Websocket");
                    path = System.IO.Path.Combine(path, "WebsocketConfig.json");
                    string str = Newtonsoft.Json.JsonConvert.SerializeObject(con);
                    using (var fileStream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
                    {
                        var strwriter = new System.IO.StreamWriter(fileStream);
                        strwriter.Write(str);
                        strwriter.Close();
                    }
                }

                return Port;
            }
            catch (Exception)
            {
                // Any failure, including a pid that int.Parse rejects, returns Port as it stood,
                // which may already be moved.
                return Port;
            }
            finally
            {
                if (p != null)
                {
                    p.Close();
                }
            }
        }

        /// <summary>
        /// Returns true only when the line's local address matches the port and its pid is another
        /// process; a socket owned by this process counts as free.
        /// </summary>
        public bool IsOccupy(string[] arr, string Port, int ProcessPid, string line)
        {
            int pid = 0;
            // Matches when the local address contains ":" followed by the port text.
            if (arr[1].EndsWith(":" + Port) || arr[1].Contains(":" + Port))
            {
                if (line.StartsWith("TCP"))
                {
                    // UDP lines have no state column, so their pid sits one field earlier than on
                    // TCP lines.
                    pid = int.Parse(arr[4]);
                }
                else
                {
                    pid = int.Parse(arr[3]);
                }

                if (ProcessPid == pid)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
