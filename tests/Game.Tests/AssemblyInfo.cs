// The engine stand-in is static state, so tests run one at a time (PLAN.md).
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
