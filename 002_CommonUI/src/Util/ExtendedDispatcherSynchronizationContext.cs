namespace CommonUI.Util
{
  using System;
  using System.Windows.Threading;
  using System.Threading;
  using TORRILOR.Threading;

  /// <summary>
  /// Extended DispatcherSynchronizationContext that allows post/set with
  /// priority.
  /// 
  /// Should be setup by running on the dispatcher thread:
  ///
  /// <code>
  /// SynchronizationContext.SetSynchronizationContext(new ExtendedDispatcherSynchronizationContext(Dispatcher.CurrentDispatcher));
  /// </code>
  /// </summary>
  public sealed class ExtendedDispatcherSynchronizationContext : SynchronizationContext, ISynchronizationContextWithPriority
  {
    Dispatcher _dispatcher;

    /// <summary>
    /// Creates a new synchronization context, associated with the Dispatcher
    /// on which the constructor is called.
    /// </summary>
    public ExtendedDispatcherSynchronizationContext()
      : this(Dispatcher.CurrentDispatcher)
    {
    }

    /// <summary>
    /// Creates a new synchronization context, associated with the
    /// specified Dispatcher.
    /// </summary>
    /// <param name="dispatcher">The Dispatcher with which to associate this instance. Cannot be null.</param>
    public ExtendedDispatcherSynchronizationContext(Dispatcher dispatcher)
    {
      if (dispatcher == null)
      {
        throw new ArgumentNullException("dispatcher");
      }

      // Work from this context always goes to this dispatcher, whatever thread posts it.
      _dispatcher = dispatcher;

      // Fixed the CPU issue for screen transition.
      SetWaitNotificationRequired();
    }

    /// <summary>
    /// The copy is a plain DispatcherSynchronizationContext, so it loses the priority overloads.
    /// </summary>
    public override SynchronizationContext CreateCopy()
    {
      // The dispatcher itself is the actual synchronization context.
      return new DispatcherSynchronizationContext(_dispatcher);
    }

    /// <summary>
    /// Post and Send without a priority use Normal, matching DispatcherSynchronizationContext.
    /// </summary>
    public override void Post(SendOrPostCallback d, object state)
    {
      _dispatcher.BeginInvoke(DispatcherPriority.Normal, d, state);
    }

    /// <summary>
    /// Dispatches an synchronous message to the synchronization context.
    /// </summary>
    /// <param name="d">
    /// The System.Threading.SendOrPostCallback delegate to call.
    /// </param>
    /// <param name="state">
    /// The object passed to the delegate.
    /// </param>
    public override void Send(SendOrPostCallback d, object state)
    {
      _dispatcher.Invoke(DispatcherPriority.Normal, d, state);
    }

    #region ISynchronizationContextWithPriority Members

    /// <summary>
    /// Priorities are mapped by UISynchronizationContext, so both APIs use the same scale.
    /// </summary>
    public void Post(SynchronizationPriority priority, SendOrPostCallback d, object state)
    {
      _dispatcher.BeginInvoke(UISynchronizationContext.ToDispatcherPriority(priority), d, state);
    }

    public void Send(SynchronizationPriority priority, SendOrPostCallback d, object state)
    {
      _dispatcher.Invoke(UISynchronizationContext.ToDispatcherPriority(priority), d, state);
    }

    #endregion
  }
}
