namespace TORRILOR.Threading
{
    /// <summary>
    /// Normal is 0, so default(SynchronizationPriority) is Normal.
    /// </summary>
    public enum SynchronizationPriority
    {
        Normal = 0,  
        Background,
        High
    }
}
