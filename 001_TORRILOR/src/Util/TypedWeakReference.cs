using System; 

namespace TORRILOR.Util
{
    /// <summary>
    /// WeakReference with strong typed target. The target is tracked by the GC, so even if IsAlive
    /// is true the target may still be null when returned.
    /// </summary>
    /// <typeparam name="T">The object type to be referenced.</typeparam>
    public class TypedWeakReference<T> : WeakReference
        where T: class
    {
        /// <summary>
        /// Only a weak reference to target is held, so it does not keep the target alive.
        /// </summary>
        public TypedWeakReference(T target) : base(target) { }
        /// <summary>
        /// Returns null once the target has been collected, or when Target holds something that is
        /// not a T.
        /// </summary>
        public T StrongTarget { get { return this.Target as T; } }
    }
}
