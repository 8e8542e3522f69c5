namespace PokerClient.TestService
{
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// The body of the SOAP Request  IsUserActive REQUEST Wrapper Class
    /// </summary>
    [DataContract(Namespace = "http://TestPartnerService_1.org/")]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DebuggerStepThrough()]
    public class IsUserActiveRequestBody
    {
        /// <remarks/>
        [DataMember(Order = 0, EmitDefaultValue=false)]
        public string partnerCode;

        /// <remarks/>
        [DataMember(Order = 1, EmitDefaultValue=false)]
        public string UserId;

        /// <remarks/>
        [DataMember(Order = 2, EmitDefaultValue=false)]
        public string TimeSpan;

        /// <remarks/>
        public IsUserActiveRequestBody()
        {}
        
        /// <remarks/>
        public IsUserActiveRequestBody(string partnerCode, string UserId, string TimeSpan)
        {
            this.partnerCode = partnerCode;
            this.UserId = UserId;
            this.TimeSpan = TimeSpan;
        }
    }
    

    /// <remarks/>
    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class ServiceSoapClient : ClientBase<PokerClient.TestService.ServiceSoap>, ServiceSoap
    {
        
        private BeginOperationDelegate onBeginIsUserActiveDelegate;
        
        private EndOperationDelegate onEndIsUserActiveDelegate;
        
        private System.Threading.SendOrPostCallback onIsUserActiveCompletedDelegate;
        
        /// <remarks/>
        public ServiceSoapClient() 
        {
        }
        
        /// <remarks/>
        public ServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        /// <remarks/>
        public ServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        /// <remarks/>
        public ServiceSoapClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        /// <remarks/>
        public ServiceSoapClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }
        
        /// <remarks/>
        public event System.EventHandler<IsUserActiveCompletedEventArgs> IsUserActiveCompleted;
        
        /// <remarks/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        IsUserActiveResponse ServiceSoap.IsUserActive(IsUserActiveRequest request)
        {
            return base.Channel.IsUserActive(request);
        }
        
        /// <remarks/>
        public bool IsUserActive(string partnerCode, string UserId, string TimeSpan)
        {
            IsUserActiveRequest inValue = new IsUserActiveRequest();
            inValue.Body = new IsUserActiveRequestBody();
            inValue.Body.partnerCode = partnerCode;
            inValue.Body.UserId = UserId;
            inValue.Body.TimeSpan = TimeSpan;
            IsUserActiveResponse retVal = ((ServiceSoap)(this)).IsUserActive(inValue);
            return retVal.Body.IsUserActiveResult;
        }
        
        /// <remarks/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.IAsyncResult ServiceSoap.BeginIsUserActive(IsUserActiveRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginIsUserActive(request, callback, asyncState);
        }
        
        /// <remarks/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIsUserActive(string partnerCode, string UserId, string TimeSpan, System.AsyncCallback callback, object asyncState)
        {
            IsUserActiveRequest inValue = new IsUserActiveRequest();
            inValue.Body = new IsUserActiveRequestBody();
            inValue.Body.partnerCode = partnerCode;
            inValue.Body.UserId = UserId;
            inValue.Body.TimeSpan = TimeSpan;
            return ((ServiceSoap)(this)).BeginIsUserActive(inValue, callback, asyncState);
        }
        
        /// <remarks/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        IsUserActiveResponse ServiceSoap.EndIsUserActive(System.IAsyncResult result)
        {
            return base.Channel.EndIsUserActive(result);
        }
        
        /// <remarks/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool EndIsUserActive(System.IAsyncResult result)
        {
            IsUserActiveResponse retVal = ((ServiceSoap)(this)).EndIsUserActive(result);
            return retVal.Body.IsUserActiveResult;
        }
        
        private System.IAsyncResult OnBeginIsUserActive(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string partnerCode = ((string)(inValues[0]));
            string UserId = ((string)(inValues[1]));
            string TimeSpan = ((string)(inValues[2]));
            return this.BeginIsUserActive(partnerCode, UserId, TimeSpan, callback, asyncState);
        }
        
        private object[] OnEndIsUserActive(System.IAsyncResult result)
        {
            bool retVal = this.EndIsUserActive(result);
            return new object[] {
                    retVal};
        }
        
        private void OnIsUserActiveCompleted(object state)
        {
            if ((this.IsUserActiveCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.IsUserActiveCompleted(this, new IsUserActiveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void IsUserActiveAsync(string partnerCode, string UserId, string TimeSpan)
        {
            this.IsUserActiveAsync(partnerCode, UserId, TimeSpan, null);
        }
        
        /// <remarks/>
        public void IsUserActiveAsync(string partnerCode, string UserId, string TimeSpan, object userState)
        {
            if ((this.onBeginIsUserActiveDelegate == null))
            {
                this.onBeginIsUserActiveDelegate = new BeginOperationDelegate(this.OnBeginIsUserActive);
            }
            if ((this.onEndIsUserActiveDelegate == null))
            {
                this.onEndIsUserActiveDelegate = new EndOperationDelegate(this.OnEndIsUserActive);
            }
            if ((this.onIsUserActiveCompletedDelegate == null))
            {
                this.onIsUserActiveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsUserActiveCompleted);
            }
            base.InvokeAsync(this.onBeginIsUserActiveDelegate, new object[] {
                        partnerCode,
                        UserId,
                        TimeSpan}, this.onEndIsUserActiveDelegate, this.onIsUserActiveCompletedDelegate, userState);
        }
    }
}
