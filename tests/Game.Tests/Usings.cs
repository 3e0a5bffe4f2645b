global using Xunit;
global using static GameRun;
[assembly: CollectionBehavior(DisableTestParallelization = true)]
