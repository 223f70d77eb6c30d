using Xunit;

// libgdiplus under Mono is not safe for controls drawn from several test threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
