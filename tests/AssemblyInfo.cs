using Xunit;

// The view's tests bind its fixed UDP ports, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
