using Xunit;

// The updater's client reads a static token and the tests share one loopback port.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
