using System;

using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Localization;

namespace PokerClient.WarService {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class FenveroWebServicesSoapClient : System.ServiceModel.ClientBase<PokerClient.WarService.FenveroWebServicesSoap>, PokerClient.WarService.FenveroWebServicesSoap {
        
        private BeginOperationDelegate onBeginIsUserActiveDelegate;
        
        private EndOperationDelegate onEndIsUserActiveDelegate;
        
        private System.Threading.SendOrPostCallback onIsUserActiveCompletedDelegate;
        
        public FenveroWebServicesSoapClient() {
        }
        
        public FenveroWebServicesSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public FenveroWebServicesSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FenveroWebServicesSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FenveroWebServicesSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<IsUserActiveCompletedEventArgs> IsUserActiveCompleted;

        public bool IsUserActive(string partner, string SessionId, string timeInMinutes) {
            return base.Channel.IsUserActive(partner, SessionId, timeInMinutes);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIsUserActive(string partner, string SessionId, string timeInMinutes, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIsUserActive(partner, SessionId, timeInMinutes, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndIsUserActive(System.IAsyncResult result) {
            return base.Channel.EndIsUserActive(result);
        }
        
        private System.IAsyncResult OnBeginIsUserActive(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string partner = ((string)(inValues[0]));
            string SessionId = ((string)(inValues[1]));
            string timeInMinutes = ((string)(inValues[2]));
            return this.BeginIsUserActive(partner, SessionId, timeInMinutes, callback, asyncState);
        }
        
        private object[] OnEndIsUserActive(System.IAsyncResult result) {
            bool retVal = this.EndIsUserActive(result);
            return new object[] {
                    retVal};
        }
        
        private void OnIsUserActiveCompleted(object state) {
            if ((this.IsUserActiveCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.IsUserActiveCompleted(this, new IsUserActiveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void IsUserActiveAsync(string partner, string SessionId, string timeInMinutes) {
            this.IsUserActiveAsync(partner, SessionId, timeInMinutes, null);
        }
        
        public void IsUserActiveAsync(string partner, string SessionId, string timeInMinutes, object userState) {
            if ((this.onBeginIsUserActiveDelegate == null)) {
                this.onBeginIsUserActiveDelegate = new BeginOperationDelegate(this.OnBeginIsUserActive);
            }
            if ((this.onEndIsUserActiveDelegate == null)) {
                this.onEndIsUserActiveDelegate = new EndOperationDelegate(this.OnEndIsUserActive);
            }
            if ((this.onIsUserActiveCompletedDelegate == null)) {
                this.onIsUserActiveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsUserActiveCompleted);
            }
            base.InvokeAsync(this.onBeginIsUserActiveDelegate, new object[] {
                        partner,
                        SessionId,
                        timeInMinutes}, this.onEndIsUserActiveDelegate, this.onIsUserActiveCompletedDelegate, userState);
        }
    }
}
