namespace HttpClient
{
    /// <summary>
    /// A controller's JSON answer {code, msg, data}. code 0 is success; a request that got no
    /// answer, or an answer that is not that JSON, has a non-zero code (the HTTP status, or -1).
    /// data is the JSON value of "data" (its ToString() gives a string value unquoted, anything
    /// else as JSON text).
    /// </summary>
    public class HttpResult
    {
        public int code { get; set; }

        public string msg { get; set; }

        public object data { get; set; }
    }
}
