// The engine stand-in and the game keep static state (one game a process, as on a device): tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
