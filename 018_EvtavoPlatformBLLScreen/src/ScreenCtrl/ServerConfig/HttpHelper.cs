/*
 * Sends one HTTP request and returns the response body as a string. A non-empty postData makes the
 * request a JSON POST; otherwise it is a GET. Cookies from the public cookie field are attached,
 * and an optional raw header line is added. The body is decoded with the charset named in the
 * response Content-Type. Without a charset, it is read as UTF-8 and stripped of all whitespace
 * characters. Any exception yields an empty string.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Evtavo.Platform.BLL.Screen.ScreenCtrl.ServerConfig
{
    public class HttpHelper
    {
        /// <summary>
        /// When set and non-empty, these cookies are sent with every request. SendRequest never
        /// stores cookies from responses back into this field.
        /// </summary>
        public CookieCollection cookie;

        public string SendRequest(string url, string postData = "", string header = "")
        {
            try
            {
                Encoding httpResponseEncoding = Encoding.GetEncoding("utf-8");
                // The body is always UTF-8, whatever encoding the server uses in its reply.
                byte[] bs = httpResponseEncoding.GetBytes(postData);
                CookieContainer myContainer = new CookieContainer();

                if (cookie != null && cookie.Count > 0)
                {
                    // The cookies are bound to the request URL. A malformed url makes new Uri
                    // throw, which the outer catch turns into "".
                    myContainer.Add(new Uri(url), cookie);
                }


                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);

                //添加刚申请得到的cookie的值，使request和previous request使用相同的会话
                req.CookieContainer = myContainer;
                req.UserAgent = @"Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.2; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";

                if (header != "")
                {
                    // Headers.Add(string) expects one "Name: value" line, and a malformed line
                    // throws into the outer catch.
                    req.Headers.Add(header);
                }

                if (!(postData.Length == 0))
                {
                    req.ContentType = "application/json";     //链接类型
                    req.Method = "POST"; //No I18N

                    // ContentLength is the byte count, not the character count. For example, a
                    // two-character string with one three-byte UTF-8 character gives 4.
                    req.ContentLength = bs.Length;

                    var reqStream = req.GetRequestStream();
                    reqStream.Write(bs, 0, bs.Length);
                    reqStream.Close();
                }
                else
                {
                    req.Method = "GET"; //没有页面发送的数据解决方案：将POST改为GET
                }

                // This is a ten-second limit for the GetResponse call below.
                req.Timeout = 10000;

                var res = req.GetResponse();
                // Despite the variable name, this holds the Content-Type header, not cookies.
                var cookieString = res.Headers["Content-Type"]; //没有页面发送的数据解决方案：通过此次设置解决返回数据乱码的问题

                // The regex captures the charset value. For example, "text/html; charset=gbk"
                // yields "gbk".
                Regex reg = new Regex(@"charset\s*=\s*(\S+)", RegexOptions.IgnoreCase);
                Match m = null;
                if (cookieString != null)
                {
                    m = reg.Match(cookieString);
                    if (m.Success)
                    {
                        try
                        {
                            // An unknown charset name makes GetEncoding throw. The inner catch
                            // then closes the response and returns "".
                            httpResponseEncoding = Encoding.GetEncoding(m.Groups[1].Value.Trim());
                            using (TextReader tr = new StreamReader(res.GetResponseStream(), httpResponseEncoding))
                            {
                                return tr.ReadToEnd();
                            }
                        }
                        catch (Exception e)
                        {
                            var s = e.Message;
                            res.Close();
                            return "";
                        }
                    }
                }
                // This branch handles a missing Content-Type or a missing charset. Every newline,
                // carriage return and space is removed, including spaces inside JSON string
                // values. For example, "{ \"a\": \"x y\" }\n" becomes "{\"a\":\"xy\"}".
                if (cookieString == null || !m.Success)
                {
                    using (TextReader tr = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
                    {
                        return tr.ReadToEnd().Replace("\n", "").Replace("\r", "").Replace(" ", "");
                    }
                }
                return "";
            }
            catch (Exception e)
            {
                // Connection failures, timeouts and HTTP error statuses all end here, and each
                // returns the same "" as an empty body.
                return "";
            }
        }
    }
}
