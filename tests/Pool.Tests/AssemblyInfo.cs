using Xunit;

// The engine stand-in's frame loop and the game's singletons are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
