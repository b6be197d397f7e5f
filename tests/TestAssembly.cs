// The library keeps module-level state (the name table, BDD caches, printer depth) that is not synchronized, as
// its own comments say, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
