using Xunit;

// T3MeasProc.currLanguage and the thread culture are shared state, and WinForms wants one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
