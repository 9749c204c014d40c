using Xunit;

// Mono's Windows Forms serves one UI thread well: the viewer's windows and the generator's callbacks,
// posted back to the thread that started a render, stay apart only when the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
