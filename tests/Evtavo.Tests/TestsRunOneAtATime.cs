// Tests share loopback ports (search 16600, daemon 8899), the daemon's log and the user's config folder: run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
