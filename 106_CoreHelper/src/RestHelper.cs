using Newtonsoft.Json.Linq;
using RestSharp;
using System;

namespace CoreHelper
{
    /// <summary>
    /// Helpers for the controllers' REST API: base addresses, plain requests and the
    /// {code, msg, data} answer.
    /// </summary>
    public static class RestHelper
    {
        /// <summary>Timeout of GetContent, in milliseconds.</summary>
        public const int RequestTimeout = 10000;

        /// <summary>
        /// "http://ip:port", or "https://ip:port" when https is non-zero.
        /// </summary>
        public static string GetBaseUrl(string ip, int port, int https = 0)
        {
            return string.Format("{0}://{1}:{2}", https != 0 ? "https" : "http", ip, port);
        }

        /// <summary>
        /// Sends method to url on the controller at ip:apiPort and returns its response (status
        /// and body); a request that got no answer has status 0.
        /// </summary>
        public static IRestResponse GetContent(string ip, int apiPort, int https, string url, Method method)
        {
            var client = new RestClient(GetBaseUrl(ip, apiPort, https)) { Timeout = RequestTimeout };
            var request = new RestRequest(url, method);
            return client.Execute(request);
        }

        /// <summary>
        /// True when the answer's code is 0; data is then its "data" value (JSON text, a string
        /// value unquoted). Otherwise data is the answer's msg, or the text itself when it is not
        /// that JSON.
        /// </summary>
        public static bool ProcessResponse(string content, out string data)
        {
            data = string.Empty;
            if (string.IsNullOrWhiteSpace(content))
            {
                return false;
            }
            JObject json;
            try
            {
                json = JObject.Parse(content);
            }
            catch (Exception)
            {
                data = content;
                return false;
            }
            JToken code = json["code"];
            if (code == null || code.Type != JTokenType.Integer || code.Value<int>() != 0)
            {
                data = json["msg"]?.ToString() ?? content;
                return false;
            }
            JToken value = json["data"];
            data = value == null || value.Type == JTokenType.Null ? string.Empty : value.ToString();
            return true;
        }
    }
}
