// Plain stand-in for the LED terminal: its FTP service, handed on to Debian's python3-pyftpdlib.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;

namespace TerminalStandIn
{
    /// <summary>
    /// The accounts of 004's FtpChannelInfoManager: "admin" on the FTP port, "supervisor" on the system settings FTP
    /// port, both with the last 8 characters of the SN (padded with zeros) + "@" + key (the search reply's, empty) as
    /// password, over one folder of the stand-in's own. A small python3 launcher serves them with pyftpdlib; when the stand-in ends, its input
    /// closes and it removes the folder and ends too.
    /// </summary>
    internal static class Ftp
    {
        private const string Launcher = @"
import logging, shutil, sys, tempfile, threading
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer
logging.basicConfig(level=logging.WARNING)
host, password = sys.argv[1:3]
root = tempfile.mkdtemp(prefix='terminal-ftp-')
servers = []
for user, port in zip(sys.argv[3::2], sys.argv[4::2]):
    if port != '0':
        authorizer = DummyAuthorizer()
        authorizer.add_user(user, password, root, perm='elradfmwMT')
        servers.append(FTPServer((host, int(port)), type('Handler', (FTPHandler,), {'authorizer': authorizer})))
# the servers share one IO loop: one thread runs it for both
threading.Thread(target=servers[0].serve_forever, daemon=True).start()
print(root, flush=True)
sys.stdin.read()
shutil.rmtree(root, True)
";

        /// <summary>
        /// The folder served, once both ports listen; null (and the ports 0) when the launcher could not serve them.
        /// </summary>
        public static string Start(IPAddress address, Terminal terminal)
        {
            string sn = terminal.Sn.Length >= 8 ? terminal.Sn.Substring(terminal.Sn.Length - 8) : terminal.Sn.PadLeft(8, '0');
            string root = null;
            try
            {
                var launcher = Process.Start(new ProcessStartInfo("/usr/bin/python3", string.Join(" ", "-c \"" + Launcher + "\"", address,
                    sn + "@", "admin", terminal.FtpPort, "supervisor", terminal.SyssetFtpPort))
                {
                    UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
                });
                root = launcher.StandardOutput.ReadLine();
            }
            catch (Win32Exception ex)
            {
                Console.Error.WriteLine("no FTP: " + ex.Message);
            }
            if (root == null)
            {
                terminal.FtpPort = terminal.SyssetFtpPort = 0;
            }
            return root;
        }
    }
}
