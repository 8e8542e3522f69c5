namespace PokerClient.WarService
{
    /// <summary>
    /// The result of an asynchronous IsUserActive call, raised by the client's IsUserActiveCompleted event.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class IsUserActiveCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] m_Results;

        /// <summary>
        /// Initializes a new IsUserActiveCompletedEventArgs
        /// </summary>
        /// <param name="results">the values the call returned</param>
        /// <param name="exception">the error, if the call failed</param>
        /// <param name="cancelled">whether the call was cancelled</param>
        /// <param name="userState">the state given to the call</param>
        public IsUserActiveCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.m_Results = results;
        }

        /// <summary>
        /// Gets whether the user is active; throws the call's error if it failed or was cancelled.
        /// </summary>
        public bool Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.m_Results[0]));
            }
        }
    }
}
