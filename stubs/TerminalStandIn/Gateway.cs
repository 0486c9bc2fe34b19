// Plain stand-in for the LED terminal: its HTTPS gateway (007's GatewayHttpRequest is the client).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace TerminalStandIn
{
    /// <summary>
    /// One HTTPS request per connection, replies {"code":0,"message":"","data":...}. POST /terminal/core/v1/login
    /// gives the token; any other path needs it in the "token" header (else code 39, token invalid). Files: raw
    /// upload (uploadUseBinary?filePath=&amp;fileName=), download?filePath=, its MD5 (download/quick/key?filePath=).
    /// Any other path keeps what is PUT or POSTed to it and returns it on a GET, on a POST to the same path + "/get",
    /// or on a POST without body ("//" reads as "/", a closing "/set" or "/get" names the same value).
    /// </summary>
    internal class Gateway
    {
        private const int TOKEN_INVALID = 39, ERR_PERMISSION_DENIED = 11, ERR_NOT_EXISTED = 19;
        private const string Tools = "/terminal/tools/v1/file";
        private const string Emergency = "/terminal/emergency/v1/";
        private readonly Terminal terminal;
        private X509Certificate2 certificate;

        public Gateway(Terminal terminal)
        {
            this.terminal = terminal;
        }

        public void Start(IPAddress address, int port)
        {
            using (var resource = typeof(Gateway).Assembly.GetManifestResourceStream("terminal.pfx"))
            using (var memory = new MemoryStream())
            {
                resource.CopyTo(memory);
                certificate = new X509Certificate2(memory.ToArray(), "");
            }
            TcpServer.Listen(address, port, Serve);
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                using (var ssl = new SslStream(client.GetStream()))
                {
                    ssl.AuthenticateAsServer(certificate, false, SslProtocols.Tls12, false);
                    var lines = ReadHead(ssl).Split(new[] { "\r\n" }, StringSplitOptions.None);
                    var start = lines[0].Split(' ');
                    var headers = lines.Skip(1).Where(l => l.Contains(":"))
                        .ToDictionary(l => l.Substring(0, l.IndexOf(':')).Trim().ToLowerInvariant(), l => l.Substring(l.IndexOf(':') + 1).Trim());
                    if (headers.TryGetValue("expect", out var expect) && expect.StartsWith("100"))
                    {
                        Write(ssl, Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
                    }
                    var body = TcpServer.ReadExactly(ssl, headers.TryGetValue("content-length", out var length) ? int.Parse(length) : 0);
                    headers.TryGetValue("token", out var token);
                    var reply = Answer(start[0], start[1], token, body, out var status, out var type);
                    Write(ssl, Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + reply.Length +
                        "\r\nConnection: close\r\n\r\n"));
                    Write(ssl, reply);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is AuthenticationException)
            {
            }
        }

        private byte[] Answer(string method, string target, string token, byte[] body, out string status, out string type)
        {
            status = "200 OK";
            type = "application/json";
            var path = target.Split('?')[0];
            var query = target.Contains("?") ? target.Substring(target.IndexOf('?') + 1).Split('&')
                .Select(p => p.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p.Length > 1 ? Uri.UnescapeDataString(p[1]) : "")
                : new Dictionary<string, string>();
            query.TryGetValue("filePath", out var filePath);
            var text = Encoding.UTF8.GetString(body);

            if (path == "/terminal/core/v1/login")
            {
                return Reply(0, "", terminal.Login(text, true));
            }
            if (!terminal.IsToken(token))
            {
                return Reply(TOKEN_INVALID, "token invalid", null);
            }
            if (path == "/terminal/core/v1/login/account/modify")
            {
                return terminal.ChangePassword(text) ? Reply(0, "", null) : Reply(ERR_PERMISSION_DENIED, "wrong password", null);
            }
            if (path == Tools + "/uploadUseBinary")
            {
                query.TryGetValue("fileName", out var fileName);
                terminal.WriteFile((filePath ?? "").TrimEnd('/') + "/" + fileName, body);
                return Reply(0, "", null);
            }
            if (path == Tools + "/download" || path == Tools + "/download/quick/key")
            {
                var file = terminal.ReadFile(filePath);
                if (file == null)
                {
                    if (path == Tools + "/download") status = "404 Not Found";
                    return Reply(ERR_NOT_EXISTED, "no such file", null);
                }
                if (path == Tools + "/download/quick/key")
                {
                    using (var md5 = MD5.Create())
                    {
                        return Reply(0, "", string.Concat(md5.ComputeHash(file).Select(b => b.ToString("x2"))));
                    }
                }
                type = "application/octet-stream";
                return file;
            }

            if (path == "/terminal/core/v1/screen/name/address" || path == "/terminal/core/v1/version/userinfo/modify")
            {
                return Reply(0, "", terminal.UserInfo(path.EndsWith("/modify") ? text : null));
            }
            if (path.StartsWith(Emergency))
            {
                var app = terminal.App(path.Substring(Emergency.Length), text, out bool handled);
                if (handled)
                {
                    return app == null ? Reply(ERR_NOT_EXISTED, "no such app or file", null) : Reply(0, "", app);
                }
            }

            if (path == Emergency + "service/start" || path == Emergency + "service/stop")
            {
                return terminal.PlayService("gw" + Emergency + "service/list", text, path.EndsWith("start")) ? Reply(0, "", null)
                    : Reply(ERR_NOT_EXISTED, "no such service", null);
            }
            if (terminal.Programs.Answer(path, text, out var program, out int failure))
            {
                return failure == 0 ? Reply(0, "", program) : Reply(failure, "refused", null);
            }

            // The RS-485 state is set at serial/485 and read at serial/status.
            if (path == Emergency + "serial/status") path = Emergency + "serial/485";
            var key = "gw" + Regex.Replace(Regex.Replace(path, "/+", "/"), "/(get|set)$", "");
            if (method == "GET" || path.EndsWith("/get") || body.Length == 0)
            {
                var value = terminal.Read(key);
                JToken data;
                try
                {
                    data = value == null ? null : JToken.Parse(value);
                }
                catch (Newtonsoft.Json.JsonException)
                {
                    data = value;
                }
                return Reply(0, "", data);
            }
            terminal.Write(key, text);
            return Reply(0, "", null);
        }

        private static byte[] Reply(int code, string message, JToken data)
        {
            return Encoding.UTF8.GetBytes(new JObject { ["code"] = code, ["message"] = message, ["data"] = data }.ToString(Newtonsoft.Json.Formatting.None));
        }

        private static string ReadHead(Stream stream)
        {
            var head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0) throw new IOException("closed");
                head.Append((char)b);
            }
            return head.ToString();
        }

        private static void Write(Stream stream, byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }
    }
}
