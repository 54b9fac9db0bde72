using Xunit;

// The programs keep their state in static classes and forms: run the tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
