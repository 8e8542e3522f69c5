namespace TORRILOR.Threading
{
    /// <summary>
    /// Normal is 0, so default(SynchronizationPriority) is Normal.
    /// </summary>
    public enum SynchronizationPriority
    {
        Normal = 0,  
        Background,
        High,
        /// <summary>
        /// Queued behind the work already posted, like Normal (used when a worker's completion is handed back).
        /// </summary>
        ThreadPool
    }
}
