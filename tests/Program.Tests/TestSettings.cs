// Mono's class loader can crash the test host when many test classes load types at once, so the
// test collections run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
