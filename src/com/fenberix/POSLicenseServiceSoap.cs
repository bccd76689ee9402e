namespace com.fenberix {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.caldelia.com/", ConfigurationName="com.fenberix.POSLicenseServiceSoap")]
    public interface POSLicenseServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/Test", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string Test(string InputString);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/Test", ReplyAction="*")]
        System.Threading.Tasks.Task<string> TestAsync(string InputString);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/AffiliateEnroll", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string AffiliateEnroll(string name, string email, string brand);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/AffiliateEnroll", ReplyAction="*")]
        System.Threading.Tasks.Task<string> AffiliateEnrollAsync(string name, string email, string brand);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/OAuth2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string OAuth2(string host, string email, string code);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/OAuth2", ReplyAction="*")]
        System.Threading.Tasks.Task<string> OAuth2Async(string host, string email, string code);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/Unsubscribe", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string Unsubscribe(string email, string brand);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/Unsubscribe", ReplyAction="*")]
        System.Threading.Tasks.Task<string> UnsubscribeAsync(string email, string brand);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/AffiliateClient", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string AffiliateClient(int id, string email, string url, string ip, string brand);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/AffiliateClient", ReplyAction="*")]
        System.Threading.Tasks.Task<string> AffiliateClientAsync(int id, string email, string url, string ip, string brand);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/GetLicenseData", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetLicenseData(string requestData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/GetLicenseData", ReplyAction="*")]
        System.Threading.Tasks.Task<string> GetLicenseDataAsync(string requestData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/SaveFileFromBase64", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool SaveFileFromBase64(string BytesToBase64, string FileName, int BlockNumber, int BlockSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/SaveFileFromBase64", ReplyAction="*")]
        System.Threading.Tasks.Task<bool> SaveFileFromBase64Async(string BytesToBase64, string FileName, int BlockNumber, int BlockSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/SaveFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SaveFileResponse SaveFile(SaveFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/SaveFile", ReplyAction="*")]
        System.Threading.Tasks.Task<SaveFileResponse> SaveFileAsync(SaveFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/GetFileLen", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int GetFileLen(string FileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/GetFileLen", ReplyAction="*")]
        System.Threading.Tasks.Task<int> GetFileLenAsync(string FileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/GetFilesList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetFilesList(string FileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/GetFilesList", ReplyAction="*")]
        System.Threading.Tasks.Task<string> GetFilesListAsync(string FileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/GetFileBase64", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetFileBase64(string FileName, int BlockNumber, int BlockSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/GetFileBase64", ReplyAction="*")]
        System.Threading.Tasks.Task<string> GetFileBase64Async(string FileName, int BlockNumber, int BlockSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/GetFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetFileResponse GetFile(GetFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.caldelia.com/GetFile", ReplyAction="*")]
        System.Threading.Tasks.Task<GetFileResponse> GetFileAsync(GetFileRequest request);
    }
}
