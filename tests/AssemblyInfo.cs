// The engine stand-in keeps global state (objects, time, PlayerPrefs): tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
