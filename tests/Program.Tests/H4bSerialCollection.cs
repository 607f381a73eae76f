using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Tests that create WinForms controls off the UI thread: run alone,
    /// as Mono's test host crashed (class-loading lock) when they ran beside other tests; and
    /// tests that log, beside the log-file test of FoundationTests.
    /// </summary>
    [CollectionDefinition("Controls and watchers", DisableParallelization = true)]
    public class ControlsAndWatchersCollection
    {
    }
}
