namespace Common.Params
{
    /// <summary>
    /// The program's tool configuration (ToolConfig.ini).
    /// </summary>
    public class ToolConfig
    {
    }
}
