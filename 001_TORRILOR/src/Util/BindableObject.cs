using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using TORRILOR.Threading;

namespace TORRILOR.Util
{
    /// <summary>
    /// A wrapper class for <see cref="PropertyChangedEventArgs"/> that does very little other than provide a mechanism for us
    /// to support interning of property names.
    /// </summary>
    public class BindableObjectProperty : PropertyChangedEventArgs
    {
        /// <summary>
        /// Create a new property change object the property name assigned.
        /// </summary>
        /// <param name="name">The name</param>
        public BindableObjectProperty (string name)
            : base (name)
        {
        }

        /// <summary>
        /// Gets a <see cref="PropertyChangedEventArgs"/> wrapper object for the given property name to pass to the event dispatch.
        /// </summary>
        /// <param name="name">The name of the property to get a wrapper event for.</param>
        /// <returns>A property changed event args object to the caller.</returns>
        public static BindableObjectProperty Create (string name)
        {
            return new BindableObjectProperty(name);
        }
    }

    /// <summary>
    /// Simple implementation that provides the base functionality for exposing a binding aware object.
    /// </summary>
    [Serializable]
    public abstract class BindableObject : INotifyPropertyChanged
    {
        //Error is displayed when the INVALIDATE property calls fail.
        private const string ERROR_MSG = "{0} is not a public property of {1}";

        //Internal event that we use to dispatch messages to our 
        [NonSerialized]
        private WeakEvent<PropertyChangedEventArgs> m_PropertyChangedEvent;

        //Gets the property changed event args for the given property names, we use this to speed up the calls for calling INVALIDATE within the properties.
        [NonSerialized]
        private static readonly Dictionary<string, BindableObjectProperty> s_EventArgCache;

        //Lock used for the datastructures used to track the cache of the property changed event.
        [NonSerialized]
        private static SpinLock s_EventArgCacheLock = new SpinLock();

        //Lock for protecting access to the cached events collection while buffering the events.
        [NonSerialized]
        private SpinLock m_CacheLock = new SpinLock();

        //Used to buffer a list of all of the caches properties that change values while we're listed to an architecture wide event change.
        [NonSerialized]
        private BindableObjectPropertyChangedCache m_ChangeCache;

        //Used to notify if we want to suppress the notification events from being raised.
        [NonSerialized]
        private bool m_bSuppressNotify;

        //Flag that we set to cache or remove notifications that occur while we're suppressing them.  This is primarily for information that's marked as read only or
        //is primarily for information that's only ever synchronized
        [NonSerialized]
        private bool m_bCacheNotify;

        /// <summary>
        /// Used to indicate the synchronization mode for this object, makes the decision of if we call raising the event as synchronously or asynchronously.
        /// </summary>
        private BindingSyncMode m_SyncMode;

        /// <summary>
        /// Synchronization priority.
        /// </summary>
        private SynchronizationPriority m_SyncPriority;

        //Thread static that holds a list of all properties that have been queued to change via the call to RaisePropertyChanged => used to support task specific animations.
        [ThreadStatic]
        private static List<BindableObjectPropertyChangedCache> t_ChangeCache = new List<BindableObjectPropertyChangedCache>();

        //Thread static flag that we use to turn on or off the caching of events in the thread.  This too is used to support task specific animations, which
        //based on the threads state can cache it's property changed events and dispatch them later in the processing stream.
        [ThreadStatic]
        private static bool m_bThreadCacheActive = false;

        //Thread static flag that allows us to specify that the thread change notification must occur on the UI thread.  This is useful for when we
        //queue up a thread cache and send it over to the UI thread so that the binding won't attempt to bind on the other thread.
        [ThreadStatic]
        private static bool m_bThreadCacheUIThreadRequired = false;

        /// <summary>
        /// The event-args cache is shared by all subclasses and keyed by exact property name.
        /// </summary>
        static BindableObject ()
        {
            //Used to assign the cached PropertyChangedEventArgs for Property Name strings.
            s_EventArgCache = new Dictionary<string, BindableObjectProperty>(StringComparer.Ordinal);
        }

        /// <summary>
        /// Simple construct the object, initializing the interal event and caching structures.
        /// </summary>
        protected BindableObject ()
        {
            // These fields are NonSerialized, so the same setup is repeated in OnDeserializing;
            // changing one means changing both.
            m_ChangeCache = null;
            m_bSuppressNotify = false;
            m_bCacheNotify = false;
            m_CacheLock = new SpinLock();

            m_PropertyChangedEvent = new WeakEvent<PropertyChangedEventArgs>();
        }

        /// <summary>
        /// When we're deserializing this object we want to make sure we are fresh and don't reference any stale event or data containers as they are bound to the
        /// source of the serialization operation / data.
        /// </summary>
        /// <param name="context">Streaming context</param>
        [OnDeserializing]
        protected void OnDeserializing (StreamingContext context)
        {
            //Resets the object so that it's all ready to be used.
            m_ChangeCache = null;
            m_bSuppressNotify = false;
            m_bCacheNotify = false;
            m_CacheLock = new SpinLock ();
            m_PropertyChangedEvent = new WeakEvent<PropertyChangedEventArgs>();
        }

        /// <summary>
        /// Changed event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                m_PropertyChangedEvent.Add(value);
            }

            remove
            {
                m_PropertyChangedEvent.Remove(value);
            }
        }

        /// <summary>
        /// Gets the flag that is used to suppress change notifications if true, does nothing otherwise.
        /// </summary>
        public bool SuppressNotify
        {
            get { return m_bSuppressNotify; }
        }

        /// <summary>
        /// Used to control how the change events are synchronized.  The default mode is asynchronous.  Be warned that synchronous events can cause a deadlock with
        /// the script threads.  The script threads can only be executed on the UI thread, and if a synchronous event is called on the script thread i.e. we marshal
        /// the event from the script thread => over to the UI thread and then block on an event that the UI thread must process and then dispatches the signal to
        /// a script thread.  Keep in mind this can only occur if you're marshalling the event that occurs with the script thread, i.e. the call chain from a script => 
        /// to native => back in must be marshaled back.
        /// 
        /// If you're calling native code with a Script from the UI thread in a way that allows the native change because of the script => we're synchronous on the UI thread
        /// then there's little to be concerned about.  Also that you're using synchronous then use it sparingly.. van be a performance hinderence.
        /// </summary>
        public BindingSyncMode BindingSyncMode
        {
            get { return m_SyncMode; }
            set { m_SyncMode = value; }
        }

        public SynchronizationPriority BindingSyncPriority
        {
            get { return m_SyncPriority; }
            set { m_SyncPriority = value; }
        }      

        /// <summary>
        /// Invalidate's the property meaning it will wake up subscribers that are interested in change of the property.
        /// </summary>
        /// <param name="propertyName">The name of the property to invalidate.</param>
        public void InvalidateProperty(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Invalidates the property by sending notifications the properties has changed to a given property.
        /// </summary>
        /// <param name="args">A cached <see cref="PropertyChangedEventArgs"/> for a given property, multiple calls to
        /// this method will only ever need a single reference to the <see cref="PropertyChangedEventArgs"/>, not multiple ones.</param>
        public void InvalidateProperty(PropertyChangedEventArgs args)
        {
            RaisePropertyChanged(args);
        }

        /// <summary>
        /// Gets the specific <see cref="PropertyChangedEventArgs"/> for a given property name, we do this instead of creating new ones every time since the
        /// event argument is constant based on the name and the object its bound to.
        /// </summary>
        /// <param name="propertyName">The name of the property to get the event for.</param>
        /// <returns></returns>
        public static BindableObjectProperty GetPropertyChangedEventArgs(string propertyName)
        {
            DebugUtil.AssertNotNullOrEmpty(propertyName);
            BindableObjectProperty eventArgs = null;
            bool bLocked = false;
            // Waits at most 10 ms; on timeout the caller gets a fresh, uncached object instead of
            // blocking, so identity of returned args is not guaranteed.
            s_EventArgCacheLock.TryEnter (10, ref bLocked);
            if (bLocked)
            {
                if (!s_EventArgCache.TryGetValue(propertyName, out eventArgs))
                {
                    // Entries are never removed, so the cache grows with each distinct property
                    // name used.
                    s_EventArgCache.Add(propertyName, eventArgs = new BindableObjectProperty(propertyName));
                }
                s_EventArgCacheLock.Exit();
            }
            else
            {
                //Gets the event args uncached for the property changes.
                return new BindableObjectProperty(propertyName);
            }

            return eventArgs;
        }

        /// <summary>
        /// Clears all of the property changed delegates.
        /// </summary>
        public virtual void ClearPropertyChangedDelegates()
        {
            m_PropertyChangedEvent.Clear();
        }

        /// <summary>
        /// Turns on / off the capability of sending change notifications.  This method is useful when we want our explicitly not use any available bindings we may have.
        /// 
        /// For a binding the implemented INotifyPropertyChanged object will be wrapped in a UIWeakRef, this will turn off the flow of change events to it.
        /// </summary>
        /// <param name="enable">If true this object will send change notifications, if false it will turn off notifications.</param>
        /// <param name="cacheForLater">If true then we will cache all of the property change events and raise them when the property notifications are turned back on.
        /// If it's false then we will simply discard any suppressed notifications.</param>
        public virtual void EnableChangeNotifies (bool enable, bool cacheForLater = false)
        {
            //Lock on update, purge the change list.
            if (enable)
            {
                //If we're enable the change notifications then we want to reset all of our cached indicators this is 
                //because we can only really be read, suppressed or enabled lock down the properties.
                m_CacheLock.Enter ();
                // Both flags are cleared before flushing, so changes raised by handlers during the
                // flush go out immediately instead of back into the cache.
                m_bSuppressNotify = false;
                m_bCacheNotify = false;
                m_CacheLock.Exit ();
                //Note we flush the notifications outside of the cache lock, there's a potential for the handlers within to edit this object in a collection edit
                //which can collide with our current cache list.
                FlushSuppressedChangeNotifies(true);
            }
            else
            {
                //Lock before we update the suppression of notifications.
                m_CacheLock.Enter();
                try
                {
                    //Flag that we are suppressing change notifications, this is going to prevent the 
                    //ItemsSourceCollection from actually adding and editing and removing the items to trigger change events when scripting language are changing the values.
                    if (!m_bSuppressNotify)
                    {
                        //Set to true only if we are cacheing and have a handler, this is an optimization to help minimize memory leakage
                        //on a continued basis.
                        m_bCacheNotify = cacheForLater && m_PropertyChangedEvent.Count > 0;
                        if (m_bCacheNotify)
                        {
                            m_ChangeCache = new BindableObjectPropertyChangedCache(this);
                        }

                        m_bSuppressNotify = true;
                    }
                }
                finally
                {
                    m_CacheLock.Exit();
                }
            }            
        }

        /// <summary>
        /// This function is primarily for when we're not caching the suppressed notifications and instead choosing to notify for any change events that occured
        /// when we weren't allowing notifications to occur.
        /// </summary>
        /// <param name="raise">Flag if we actually notify the GUI that the notifications did occur.</param>
        public virtual void FlushSuppressedChangeNotifies (bool raise)
        {
            // No handlers means nothing to notify; the cache is dropped so it doesn't hold on to
            // stale event args.
            if (m_PropertyChangedEvent.Count == 0)
            {
                //If we've hit this case then we want to clear this out, we don't really have any handlers to fire to.
                m_CacheLock.Enter ();
                m_ChangeCache = null;
                m_CacheLock.Exit ();
                return;
            }

            //Copy our change notifications, this way we are somewhat multi-thread safe in regards to 
            //any change events that may occur during processing so we won't inadvertently clear out any new change events.
            BindableObjectPropertyChangedCache cache = null;
            m_CacheLock.Enter ();
            if (m_ChangeCache != null && m_ChangeCache.PropertyNames.Count > 0)
            {
                // Swapped out under the lock so changes arriving during dispatch go into a fresh
                // cache, not the one being walked.
                cache = m_ChangeCache;
                m_ChangeCache = null;
            }
            m_CacheLock.Exit ();

            //Check to see if we should notify
            if (cache != null && raise)
            {
                //Note we don't catch any exceptions, the callers should of run within scripts, the script engine allows
                //exceptions to point back to the script.
                
                //We assume that we need to force the event handler to occur on the UI thread, this is because we want to be sure
                //that any thread animations are dispatched on the UI thread.  When we cache the events it loses the thread
                //context that's still maintained in the thread static caches.
                if (m_bThreadCacheActive)
                {
                    //Our requirement for synchronization must always be forced to synchronize when we're caching the events on a thread using the thread static
                    //property cache.  This typically happens from within task threads, where we assume we want to cache property states, then we have all of the
                    //animations occur and then they are dispatched on the UI thread.
                    m_bThreadCacheUIThreadRequired |= m_SyncMode == BindingSyncMode.Async || m_PropertyChangedEvent.RequiresUISync;

                    //Add our cache of change lists to the thread static cache list, this is going to cache this list
                    //until we call EndThreadPropertyChangedCache, which is where we can perform all of the change dispatches.
                    t_ChangeCache.Add(cache);
                    return;
                }

                //Check the sync mode
                if (m_SyncMode == BindingSyncMode.Sync)
                {
                    foreach (PropertyChangedEventArgs args in cache.PropertyNames)
                    {
                        //Raise the event on the object.
                        m_PropertyChangedEvent.Raise(m_SyncPriority, this, args);
                    }
                }
                else
                {
                    foreach (PropertyChangedEventArgs args in cache.PropertyNames)
                    {
                        //Otherwise we raise the event as async.
                        m_PropertyChangedEvent.RaiseAsync(m_SyncPriority, this, args);
                    }
                }
            }
        }

        /// <summary>
        /// Raises the property changed event if it's new.
        /// </summary>
        /// <typeparam name="T">The property type.</typeparam>
        /// <param name="field">The reference to the field</param>
        /// <param name="val">The value to update the field with.</param>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>True if the property is updated, false otherwise.</returns>
        protected bool RaisePropertyIFChanged<T>(ref T field, T val, string propertyName)
        {
            // A null field always counts as changed, so assigning null over null still raises.
            // Values are compared with the field type's Equals.
            if (field == null || !field.Equals(val))
            {
                field = val;
                RaisePropertyChanged(propertyName);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Raises the property changed event if it's new.
        /// </summary>
        /// <typeparam name="T">The property type.</typeparam>
        /// <param name="field">The reference to the field</param>
        /// <param name="val">The value to update the field with.</param>
        /// <param name="args">The arguments for the event.</param>
        /// <returns>True if the property is updated, false otherwise.</returns>
        protected bool RaisePropertyIFChanged<T>(ref T field, T val, PropertyChangedEventArgs args)
        {
            if (field == null || !field.Equals(val))
            {
                field = val;
                RaisePropertyChanged(args);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Raises the property changed event of the given property name, for sub-classes when a parameter referencing the property changes.
        /// </summary>
        /// <param name="propertyName">The name of the property that has changed.</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            DebugUtil.AssertNotNullOrEmpty(propertyName);

            if (string.IsNullOrEmpty(propertyName))
                return;

            //We don't want to raise on any objects that don't have any change listeners, this
            //just prevents some cpu overhead from dispatching events on everything.
            if (m_PropertyChangedEvent.Count == 0)
            {
                return;
            }
            // Interning makes equal names share one string instance before the cache lookup.
            propertyName = string.Intern(propertyName);
            RaisePropertyChanged(GetPropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises the property changed event of the given property name, for sub-classes when a parameter referencing the property changes.
        /// </summary>
        /// <param name="args">The event arguments of the property that has changed.</param>
        protected void RaisePropertyChanged(PropertyChangedEventArgs args)
        {
            DebugUtil.AssertNotNull(args);

            //We don't want to raise on any objects that don't have any change listeners, this
            //just prevents some cpu overhead from dispatching events on everything.
            if (m_PropertyChangedEvent.Count == 0)
            {
                return;
            }

            // The flag is read without the lock; a change racing with re-enable can be raised
            // directly rather than cached.
            if (m_bSuppressNotify)
            {
                //Lock our change cache structure out before adding the ability to cache changes.
                m_CacheLock.Enter ();
                // With caching off, suppressed changes are dropped here because m_ChangeCache is
                // null.
                if(m_ChangeCache != null)
                {
                    m_ChangeCache.PropertyNames.Add (args);                    
                }
                m_CacheLock.Exit ();
            }
            else
            {
                //Check the sync mode
                if (m_SyncMode == BindingSyncMode.Sync)
                {
                    //Raise the event on the object.
                    m_PropertyChangedEvent.Raise(m_SyncPriority, this, args);
                }
                else
                {
                    //Otherwise we raise the event as async.
                    m_PropertyChangedEvent.RaiseAsync(m_SyncPriority, this, args);
                }
            }            
        }

        /// <summary>
        /// Raises the property changed event for a bunch of property names at one time.  This method is slightly more cpu efficient than calling
        /// RaisePropertyChanged with a single property at a time.
        /// </summary>
        /// <param name="args">The range of property event arguments to raise the notifications on.</param>
        protected void RaisePropertyChanged(IEnumerable<PropertyChangedEventArgs> args)
        {
            DebugUtil.AssertNotNull(args);

            //We don't want to raise on any objects that don't have any change listeners, this
            //just prevents some cpu overhead from dispatching events on everything.
            if (m_PropertyChangedEvent.Count == 0)
            {
                return;
            }

            if (m_bSuppressNotify)
            {
                //Lock our change cache structure out before adding the ability to cache changes.
                m_CacheLock.Enter();
                if (m_ChangeCache != null)
                {
                    // AddRange enumerates args under the spin lock, so an expensive or lazy
                    // sequence holds the lock for its whole run.
                    m_ChangeCache.PropertyNames.AddRange(args);
                }
                m_CacheLock.Exit();
            }
            else
            {
                //Check the sync mode
                if (m_SyncMode == BindingSyncMode.Sync)
                {
                    foreach (PropertyChangedEventArgs arg in args)
                    {
                        //Raise the event on the object.
                        m_PropertyChangedEvent.Raise(m_SyncPriority, this, arg);
                    }
                }
                else
                {
                    foreach (PropertyChangedEventArgs arg in args)
                    {
                        //Otherwise we raise the event as async.
                        m_PropertyChangedEvent.RaiseAsync(m_SyncPriority, this, arg);
                    }
                }
            }
        }

        /// <summary>
        /// This function call to start caching all of the property changed events that occured from within the thread.  Numerious calls to it will
        /// replace the cached events that are saved for the thread.
        /// </summary>
        public static void BeginThreadPropertyChangedCache()
        {
            //Turn on the capture area of the property changed events on the thread.
            m_bThreadCacheActive = true;

            //Flush the cache if it exists.
            t_ChangeCache = new List<BindableObjectPropertyChangedCache> ();
        }

        /// <summary>
        /// This function is to stop the caching of removal of all property changed events that occured during the thread, and to fire them off on
        /// the UI thread while no task is active.
        /// </summary>
        public static void EndThreadPropertyChangedCache()
        {
            //Get the property that indicates if we need to synchronize this with the UI thread.
            bool bUISync = m_bThreadCacheUIThreadRequired;
            // Reset before dispatch so the next Begin/End pair starts with no UI requirement.
            m_bThreadCacheUIThreadRequired = false;

            //Turn off the capture of all of the events.
            m_bThreadCacheActive = false;

            //Copy this so that we don't have issues with subsequent calls to start and stop the cacheing
            //of the events that occured within the thread.
            List<BindableObjectPropertyChangedCache> changeCache = t_ChangeCache;
            // Swapped before dispatch, so the list being sent can't be changed by a new Begin on
            // this thread.
            t_ChangeCache = new List<BindableObjectPropertyChangedCache>();

            //Check to see if we need to dispatch as UI
            if (bUISync && !UISynchronizationContext.IsUIThread)
            {
                //Marshal off the cached events OUTSIDE of the current task processing context, this ensures all property changed event will not receive the current event.  We want this.
                UISynchronizationContext.RaiseAsync(new UIAction(() => SendNotifications(changeCache)));
            }
            else
            {
                SendNotifications(changeCache);
            }
        }

        /// <summary>
        /// Iterates over the cached lists and sends off the change notifications to all event subscribers.
        /// </summary>
        /// <param name="changeCache">List of caches</param>
        private static void SendNotifications(List<BindableObjectPropertyChangedCache> changeCache)
        {
            try
            {
                //Iterate over all of the changes that have occured and just send the notifications out, we don't care about the information that is here other than
                //the relable binding dependencies that we've cached.
                foreach (BindableObjectPropertyChangedCache change in changeCache)
                {
                    if (change.Source != null)
                    {
                        foreach (PropertyChangedEventArgs property in change.PropertyNames)
                        {
                            //Send the event notification for the given property.
                            change.Source.m_PropertyChangedEvent.Raise(change.Source.m_SyncPriority, change.Source, property);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                //We should NEVER get an exception here, but if that some how happens, then we want to log it.
                Log.Error(e, null, null);
                // One failing handler stops the rest of the batch; the exception is logged and not
                // rethrown.
                ExceptionUtil.Swallow(e);
            }
        }
    }

    /// <summary>
    /// Simple class used to cache changed events from a given binding block.
    /// </summary>
    public class BindableObjectPropertyChangedCache
    {
        //Gets / sets the source object where the change event originated.
        public BindableObject Source;

        //Gets / sets the cached list of properties that change the values for the given property.
        public List<PropertyChangedEventArgs> PropertyNames;

        /// <summary>
        /// Creates the property lists for the given property set.
        /// </summary>
        /// <param name="source">The source object</param>
        public BindableObjectPropertyChangedCache (BindableObject source)
        {
            Source = source;
            PropertyNames = new List<PropertyChangedEventArgs>();
        }
    }
}
