namespace com.fenberix {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveFile", WrapperNamespace="http://www.caldelia.com/", IsWrapped=true)]
    public partial class SaveFileRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.caldelia.com/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] docbinaryarray;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.caldelia.com/", Order=1)]
        public string FileName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.caldelia.com/", Order=2)]
        public int BlockNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.caldelia.com/", Order=3)]
        public int BlockSize;
        
        public SaveFileRequest() {
        }
        
        public SaveFileRequest(byte[] docbinaryarray, string FileName, int BlockNumber, int BlockSize) {
            this.docbinaryarray = docbinaryarray;
            this.FileName = FileName;
            this.BlockNumber = BlockNumber;
            this.BlockSize = BlockSize;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveFileResponse", WrapperNamespace="http://www.caldelia.com/", IsWrapped=true)]
    public partial class SaveFileResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.caldelia.com/", Order=0)]
        public bool SaveFileResult;
        
        public SaveFileResponse() {
        }
        
        public SaveFileResponse(bool SaveFileResult) {
            this.SaveFileResult = SaveFileResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFile", WrapperNamespace="http://www.caldelia.com/", IsWrapped=true)]
    public partial class GetFileRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.caldelia.com/", Order=0)]
        public string FileName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.caldelia.com/", Order=1)]
        public int BlockNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.caldelia.com/", Order=2)]
        public int BlockSize;
        
        public GetFileRequest() {
        }
        
        public GetFileRequest(string FileName, int BlockNumber, int BlockSize) {
            this.FileName = FileName;
            this.BlockNumber = BlockNumber;
            this.BlockSize = BlockSize;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFileResponse", WrapperNamespace="http://www.caldelia.com/", IsWrapped=true)]
    public partial class GetFileResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.caldelia.com/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetFileResult;
        
        public GetFileResponse() {
        }
        
        public GetFileResponse(byte[] GetFileResult) {
            this.GetFileResult = GetFileResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    public partial class POSLicenseServiceSoapClient : System.ServiceModel.ClientBase<POSLicenseServiceSoap>, POSLicenseServiceSoap {
        
        /// <summary>
        /// Implemente esse método parcial para configurar o ponto de extremidade de serviço.
        /// </summary>
        /// <param name="serviceEndpoint">O ponto de extremidade a ser configurado.</param>
        /// <param name="clientCredentials">As credenciais de cliente.</param>
        static partial void ConfigureEndpoint(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, System.ServiceModel.Description.ClientCredentials clientCredentials);
        
        public POSLicenseServiceSoapClient(EndpointConfiguration endpointConfiguration) : 
                base(POSLicenseServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), POSLicenseServiceSoapClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public POSLicenseServiceSoapClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(POSLicenseServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public POSLicenseServiceSoapClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(POSLicenseServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public POSLicenseServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Test(string InputString) {
            return base.Channel.Test(InputString);
        }
        
        public System.Threading.Tasks.Task<string> TestAsync(string InputString) {
            return base.Channel.TestAsync(InputString);
        }
        
        public string AffiliateEnroll(string name, string email, string brand) {
            return base.Channel.AffiliateEnroll(name, email, brand);
        }
        
        public System.Threading.Tasks.Task<string> AffiliateEnrollAsync(string name, string email, string brand) {
            return base.Channel.AffiliateEnrollAsync(name, email, brand);
        }
        
        public string OAuth2(string host, string email, string code) {
            return base.Channel.OAuth2(host, email, code);
        }
        
        public System.Threading.Tasks.Task<string> OAuth2Async(string host, string email, string code) {
            return base.Channel.OAuth2Async(host, email, code);
        }
        
        public string Unsubscribe(string email, string brand) {
            return base.Channel.Unsubscribe(email, brand);
        }
        
        public System.Threading.Tasks.Task<string> UnsubscribeAsync(string email, string brand) {
            return base.Channel.UnsubscribeAsync(email, brand);
        }
        
        public string AffiliateClient(int id, string email, string url, string ip, string brand) {
            return base.Channel.AffiliateClient(id, email, url, ip, brand);
        }
        
        public System.Threading.Tasks.Task<string> AffiliateClientAsync(int id, string email, string url, string ip, string brand) {
            return base.Channel.AffiliateClientAsync(id, email, url, ip, brand);
        }
        
        public string GetLicenseData(string requestData) {
            return base.Channel.GetLicenseData(requestData);
        }
        
        public System.Threading.Tasks.Task<string> GetLicenseDataAsync(string requestData) {
            return base.Channel.GetLicenseDataAsync(requestData);
        }
        
        public bool SaveFileFromBase64(string BytesToBase64, string FileName, int BlockNumber, int BlockSize) {
            return base.Channel.SaveFileFromBase64(BytesToBase64, FileName, BlockNumber, BlockSize);
        }
        
        public System.Threading.Tasks.Task<bool> SaveFileFromBase64Async(string BytesToBase64, string FileName, int BlockNumber, int BlockSize) {
            return base.Channel.SaveFileFromBase64Async(BytesToBase64, FileName, BlockNumber, BlockSize);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.fenberix.SaveFileResponse com.fenberix.POSLicenseServiceSoap.SaveFile(com.fenberix.SaveFileRequest request) {
            return base.Channel.SaveFile(request);
        }
        
        public bool SaveFile(byte[] docbinaryarray, string FileName, int BlockNumber, int BlockSize) {
            com.fenberix.SaveFileRequest inValue = new com.fenberix.SaveFileRequest();
            inValue.docbinaryarray = docbinaryarray;
            inValue.FileName = FileName;
            inValue.BlockNumber = BlockNumber;
            inValue.BlockSize = BlockSize;
            com.fenberix.SaveFileResponse retVal = ((com.fenberix.POSLicenseServiceSoap)(this)).SaveFile(inValue);
            return retVal.SaveFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<com.fenberix.SaveFileResponse> com.fenberix.POSLicenseServiceSoap.SaveFileAsync(com.fenberix.SaveFileRequest request) {
            return base.Channel.SaveFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<com.fenberix.SaveFileResponse> SaveFileAsync(byte[] docbinaryarray, string FileName, int BlockNumber, int BlockSize) {
            com.fenberix.SaveFileRequest inValue = new com.fenberix.SaveFileRequest();
            inValue.docbinaryarray = docbinaryarray;
            inValue.FileName = FileName;
            inValue.BlockNumber = BlockNumber;
            inValue.BlockSize = BlockSize;
            return ((com.fenberix.POSLicenseServiceSoap)(this)).SaveFileAsync(inValue);
        }
        
        public int GetFileLen(string FileName) {
            return base.Channel.GetFileLen(FileName);
        }
        
        public System.Threading.Tasks.Task<int> GetFileLenAsync(string FileName) {
            return base.Channel.GetFileLenAsync(FileName);
        }
        
        public string GetFilesList(string FileName) {
            return base.Channel.GetFilesList(FileName);
        }
        
        public System.Threading.Tasks.Task<string> GetFilesListAsync(string FileName) {
            return base.Channel.GetFilesListAsync(FileName);
        }
        
        public string GetFileBase64(string FileName, int BlockNumber, int BlockSize) {
            return base.Channel.GetFileBase64(FileName, BlockNumber, BlockSize);
        }
        
        public System.Threading.Tasks.Task<string> GetFileBase64Async(string FileName, int BlockNumber, int BlockSize) {
            return base.Channel.GetFileBase64Async(FileName, BlockNumber, BlockSize);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.fenberix.GetFileResponse com.fenberix.POSLicenseServiceSoap.GetFile(com.fenberix.GetFileRequest request) {
            return base.Channel.GetFile(request);
        }
        
        public byte[] GetFile(string FileName, int BlockNumber, int BlockSize) {
            com.fenberix.GetFileRequest inValue = new com.fenberix.GetFileRequest();
            inValue.FileName = FileName;
            inValue.BlockNumber = BlockNumber;
            inValue.BlockSize = BlockSize;
            com.fenberix.GetFileResponse retVal = ((com.fenberix.POSLicenseServiceSoap)(this)).GetFile(inValue);
            return retVal.GetFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<com.fenberix.GetFileResponse> com.fenberix.POSLicenseServiceSoap.GetFileAsync(com.fenberix.GetFileRequest request) {
            return base.Channel.GetFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<com.fenberix.GetFileResponse> GetFileAsync(string FileName, int BlockNumber, int BlockSize) {
            com.fenberix.GetFileRequest inValue = new com.fenberix.GetFileRequest();
            inValue.FileName = FileName;
            inValue.BlockNumber = BlockNumber;
            inValue.BlockSize = BlockSize;
            return ((com.fenberix.POSLicenseServiceSoap)(this)).GetFileAsync(inValue);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.POSLicenseServiceSoap)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = 2147483647;
                result.AllowCookies = true;
                result.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
                return result;
            }
            if ((endpointConfiguration == EndpointConfiguration.POSLicenseServiceSoap12)) {
                System.ServiceModel.Channels.CustomBinding result = new System.ServiceModel.Channels.CustomBinding();
                System.ServiceModel.Channels.TextMessageEncodingBindingElement textBindingElement = new System.ServiceModel.Channels.TextMessageEncodingBindingElement();
                textBindingElement.MessageVersion = System.ServiceModel.Channels.MessageVersion.CreateVersion(System.ServiceModel.EnvelopeVersion.Soap12, System.ServiceModel.Channels.AddressingVersion.None);
                result.Elements.Add(textBindingElement);
                System.ServiceModel.Channels.HttpsTransportBindingElement httpsBindingElement = new System.ServiceModel.Channels.HttpsTransportBindingElement();
                httpsBindingElement.AllowCookies = true;
                httpsBindingElement.MaxBufferSize = int.MaxValue;
                httpsBindingElement.MaxReceivedMessageSize = 2147483647;
                result.Elements.Add(httpsBindingElement);
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Não foi possível encontrar o ponto de extremidade com o nome \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.POSLicenseServiceSoap)) {
                return new System.ServiceModel.EndpointAddress("https://fenberix.com/POSLSService.asmx");
            }
            if ((endpointConfiguration == EndpointConfiguration.POSLicenseServiceSoap12)) {
                return new System.ServiceModel.EndpointAddress("https://fenberix.com/POSLSService.asmx");
            }
            throw new System.InvalidOperationException(string.Format("Não foi possível encontrar o ponto de extremidade com o nome \'{0}\'.", endpointConfiguration));
        }
        
        public enum EndpointConfiguration {
            
            POSLicenseServiceSoap,
            
            POSLicenseServiceSoap12,
        }
    }
}
