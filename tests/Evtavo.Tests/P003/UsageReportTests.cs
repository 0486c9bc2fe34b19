/*
 * Checks the start report: an HttpListener on a free loopback port stands in for the collector,
 * and GrowingIOURL is pointed at it through P003_COLLECTOR before StartInTerminalMode runs. A pool
 * task accepts one request and parses its body as JSON, and the fact waits up to 10 seconds for
 * it, then checks the event name and the express_mode property.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Evtavo.Platform.BLL.ReportData;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Tests.P022;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Evtavo.Tests.P003
{
    // A start in terminal mode ("T", as the start window stores it) is reported to the collector named by the
    // setting GrowingIOURL (here a listener on 127.0.0.1).
    [Collection("P022 local database")]
    public class UsageReportTests
    {
        [Fact]
        public void TerminalModeStartIsReported()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var collector = new HttpListener();
            collector.Prefixes.Add("http://127.0.0.1:" + port + "/");
            collector.Start();
            try
            {
                // Only one request is accepted; any later report goes unread.
                var received = Task.Run(() =>
                {
                    var context = collector.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    context.Response.Close();
                    return JObject.Parse(body);
                });
                Environment.SetEnvironmentVariable("P003_COLLECTOR", "http://127.0.0.1:" + port + "/");
                // Run's string is not used; the assertion rests on what the collector received.
                LocalDatabaseRun.Run(StartInTerminalMode);
                Assert.True(received.Wait(10000));
                // The event must be express_start, and properties.express_mode must carry the "T"
                // stored under SoftwareMode.
                Assert.Equal("express_start T", received.Result["event"] + " " + received.Result["properties"]["express_mode"]);
            }
            finally
            {
                collector.Stop();
            }
        }

        private static void StartInTerminalMode()
        {
            ConfigFileManager.SetKeyAndValue("GrowingIOURL", Environment.GetEnvironmentVariable("P003_COLLECTOR"));
            ConfigFileManager.SetKeyAndValue("SoftwareMode", "T");
            ReportUserData.StartAndExitReport(EXPRESSSTATUSENUM.START);
        }
    }
}
