using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace Evtavo.Platform.HTTP
{
    /// <summary>
    /// Plain HTTP(S) requests to cloud hosts and terminal web services. The GETs answer the body,
    /// or "" when the request fails; the token calls send the terminal's token header and accept
    /// its self-signed certificate.
    /// </summary>
    public static class HttpRequestHelper
    {
        private const int TIMEOUT = 30000;

        public static Task<string> HttpGetRequestAsync(string url, Dictionary<string, string> headers)
        {
            return Task.Run(() => HttpGetRequest(url, headers));
        }

        public static string HttpGetRequest(string url, Dictionary<string, string> headers = null)
        {
            try
            {
                return Send(url, "GET", null, headers, null);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// POSTs the parameters as a form (key=value&amp;...) with the token header.
        /// </summary>
        public static string CreatePostHttpsResponse(string url, string token, IDictionary<string, string> parameters)
        {
            string body = parameters == null ? "" : string.Join("&", parameters.Select(p => p.Key + "=" + HttpUtility.UrlEncode(p.Value)));
            return Send(url, "POST", token, null, body);
        }

        public static string CreateGetHttpsResponse(string url, string token, IDictionary<string, string> parameters)
        {
            if (parameters != null && parameters.Count > 0)
            {
                url += (url.Contains("?") ? "&" : "?") + string.Join("&", parameters.Select(p => p.Key + "=" + HttpUtility.UrlEncode(p.Value)));
            }
            return Send(url, "GET", token, null, null);
        }

        private static string Send(string url, string method, string token, Dictionary<string, string> headers, string body)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Timeout = TIMEOUT;
            request.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
            if (token != null)
            {
                request.Headers["token"] = token;
            }
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    request.Headers[header.Key] = header.Value;
                }
            }
            if (body != null)
            {
                var data = Encoding.UTF8.GetBytes(body);
                request.ContentType = "application/x-www-form-urlencoded";
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
