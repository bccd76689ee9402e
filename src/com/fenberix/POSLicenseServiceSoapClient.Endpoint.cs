namespace com.fenberix {
    
    public partial class POSLicenseServiceSoapClient {
        
        /// <summary>
        /// A set POS service address (the POSSERVICEURL preference) replaces the generated one, so a
        /// run can point the client at another server; a plain http: address drops transport security.
        /// </summary>
        static partial void ConfigureEndpoint(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, System.ServiceModel.Description.ClientCredentials clientCredentials) {
            var address = FendeTia.Data.AppPreferences.PosServiceUrl;
            if (address.Length == 0) {
                return;
            }
            serviceEndpoint.Address = new System.ServiceModel.EndpointAddress(address);
            if (address.StartsWith("http:") && serviceEndpoint.Binding is System.ServiceModel.BasicHttpBinding binding) {
                binding.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.None;
            }
        }
    }
}
