namespace PokerClient.WarService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://integration.services.cardroom.example/", ConfigurationName="WarService.FenveroWebServicesSoap")]
    public interface FenveroWebServicesSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://integration.services.cardroom.example/IsUserActive", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        bool IsUserActive(string partner, string SessionId, string timeInMinutes);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://integration.services.cardroom.example/IsUserActive", ReplyAction="*")]
        System.IAsyncResult BeginIsUserActive(string partner, string SessionId, string timeInMinutes, System.AsyncCallback callback, object asyncState);
        
        bool EndIsUserActive(System.IAsyncResult result);
    }
}
