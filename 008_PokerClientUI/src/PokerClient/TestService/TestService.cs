namespace PokerClient.TestService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://TestPartnerService_1.org/")]
    public partial class IsUserActiveResponseBody {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public bool IsUserActiveResult;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://TestPartnerService_1.org/", ConfigurationName="TestService.ServiceSoap")]
    public interface ServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://TestPartnerService_1.org/IsUserActive", ReplyAction="*")]
        PokerClient.TestService.IsUserActiveResponse IsUserActive(PokerClient.TestService.IsUserActiveRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://TestPartnerService_1.org/IsUserActive", ReplyAction="*")]
        System.IAsyncResult BeginIsUserActive(PokerClient.TestService.IsUserActiveRequest request, System.AsyncCallback callback, object asyncState);
        
        PokerClient.TestService.IsUserActiveResponse EndIsUserActive(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsUserActive", WrapperNamespace="http://TestPartnerService_1.org/", IsWrapped=true)]
    public partial class IsUserActiveRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://TestPartnerService_1.org/", Order=0)]
        public PokerClient.TestService.IsUserActiveRequestBody Body;
        
        public IsUserActiveRequest() {
        }
        
        public IsUserActiveRequest(string Partner, string SessionId, string timeInMinutes) {
            this.Body = new PokerClient.TestService.IsUserActiveRequestBody(Partner, SessionId, timeInMinutes);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsUserActiveResponse", WrapperNamespace="http://TestPartnerService_1.org/", IsWrapped=true)]
    public partial class IsUserActiveResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://TestPartnerService_1.org/", Order=0)]
        public PokerClient.TestService.IsUserActiveResponseBody Body;
        
        public IsUserActiveResponse() {
        }
        
        public IsUserActiveResponse(bool IsUserActiveResult) {
            this.Body = new PokerClient.TestService.IsUserActiveResponseBody();
            this.Body.IsUserActiveResult = IsUserActiveResult;
        }
    }
}
