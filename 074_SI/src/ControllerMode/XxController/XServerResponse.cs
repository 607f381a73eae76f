namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// A controller's JSON answer {code, msg, data} with data read as T; code 0 is success.
    /// </summary>
    public class XServerResponse<T>
    {
        public int? Code { get; set; }

        public string Msg { get; set; }

        public T Data { get; set; }
    }
}
