using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Tests that create WinForms controls off the UI thread or start file watchers: run alone,
    /// as Mono's test host crashed (class-loading lock) when they ran beside other tests.
    /// </summary>
    [CollectionDefinition("Controls and watchers", DisableParallelization = true)]
    public class ControlsAndWatchersCollection
    {
    }
}
