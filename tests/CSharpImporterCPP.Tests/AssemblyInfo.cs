// The library's progID is process-wide: tests that start the IDE stand-in run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
