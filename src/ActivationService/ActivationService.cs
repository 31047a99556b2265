namespace DllExport.ActivationService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ActivationServiceSoap", Namespace="http://ws-app.privivan.example/PRIVIVANActivation/")]
    public partial class ActivationService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback CheckActivationOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckActivationV2OperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

        public ActivationService() {
            this.Url = global::DllExport.Properties.Settings.Default.DllExport_ActivationService_ActivationService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event CheckActivationCompletedEventHandler CheckActivationCompleted;
        
        public event CheckActivationV2CompletedEventHandler CheckActivationV2Completed;
        
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ws-app.privivan.example/PRIVIVANActivation/CheckActivation", RequestNamespace="http://ws-app.privivan.example/PRIVIVANActivation/", ResponseNamespace="http://ws-app.privivan.example/PRIVIVANActivation/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivationResult CheckActivation(string licenses, ApplicationInfo applicationInfo) {
            object[] results = this.Invoke("CheckActivation", new object[] {
                        licenses,
                        applicationInfo});
            return ((ActivationResult)(results[0]));
        }
        
        public void CheckActivationAsync(string licenses, ApplicationInfo applicationInfo) {
            this.CheckActivationAsync(licenses, applicationInfo, null);
        }
        
        public void CheckActivationAsync(string licenses, ApplicationInfo applicationInfo, object userState) {
            if ((this.CheckActivationOperationCompleted == null)) {
                this.CheckActivationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckActivationOperationCompleted);
            }
            this.InvokeAsync("CheckActivation", new object[] {
                        licenses,
                        applicationInfo}, this.CheckActivationOperationCompleted, userState);
        }
        
        private void OnCheckActivationOperationCompleted(object arg) {
            if ((this.CheckActivationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckActivationCompleted(this, new CheckActivationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ws-app.privivan.example/PRIVIVANActivation/CheckActivationV2", RequestNamespace="http://ws-app.privivan.example/PRIVIVANActivation/", ResponseNamespace="http://ws-app.privivan.example/PRIVIVANActivation/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivationResult CheckActivationV2(License[] licenses, ApplicationInfo applicationInfo) {
            object[] results = this.Invoke("CheckActivationV2", new object[] {
                        licenses,
                        applicationInfo});
            return ((ActivationResult)(results[0]));
        }

        public void CheckActivationV2Async(License[] licenses, ApplicationInfo applicationInfo) {
            this.CheckActivationV2Async(licenses, applicationInfo, null);
        }
        
        public void CheckActivationV2Async(License[] licenses, ApplicationInfo applicationInfo, object userState) {
            if ((this.CheckActivationV2OperationCompleted == null)) {
                this.CheckActivationV2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckActivationV2OperationCompleted);
            }
            this.InvokeAsync("CheckActivationV2", new object[] {
                        licenses,
                        applicationInfo}, this.CheckActivationV2OperationCompleted, userState);
        }
        
        private void OnCheckActivationV2OperationCompleted(object arg) {
            if ((this.CheckActivationV2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckActivationV2Completed(this, new CheckActivationV2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void CheckActivationCompletedEventHandler(object sender, CheckActivationCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CheckActivationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CheckActivationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ActivationResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ActivationResult)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void CheckActivationV2CompletedEventHandler(object sender, CheckActivationV2CompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CheckActivationV2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CheckActivationV2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ActivationResult Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ActivationResult)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1026")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws-app.privivan.example/PRIVIVANActivation/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ActivationResult {
        
        private ActivationAction actionField;
        
        private ActivationInfo activationInfoField;
        
        private string messageField;

        public ActivationAction Action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
            }
        }
        
        public ActivationInfo ActivationInfo {
            get {
                return this.activationInfoField;
            }
            set {
                this.activationInfoField = value;
            }
        }
        
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1026")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws-app.privivan.example/PRIVIVANActivation/")]
    public enum ActivationAction {
        
        Refused,
        
        Granted,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1026")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws-app.privivan.example/PRIVIVANActivation/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class License {
        
        private int numberField;
        
        private string webKeyField;
        
        private string activationCodeField;
        
        private string companyNameField;

        private string machineKeyField;

        public int Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        public string WebKey {
            get {
                return this.webKeyField;
            }
            set {
                this.webKeyField = value;
            }
        }
        
        public string ActivationCode {
            get {
                return this.activationCodeField;
            }
            set {
                this.activationCodeField = value;
            }
        }
        
        public string CompanyName {
            get {
                return this.companyNameField;
            }
            set {
                this.companyNameField = value;
            }
        }
        
        public string MachineKey {
            get {
                return this.machineKeyField;
            }
            set {
                this.machineKeyField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1026")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws-app.privivan.example/PRIVIVANActivation/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ActivationInfo {
        
        private string licenseNumberField;
        
        private string activationCodeField;
        
        private string webKeyField;

        private string companyNameField;

        public string LicenseNumber {
            get {
                return this.licenseNumberField;
            }
            set {
                this.licenseNumberField = value;
            }
        }
        
        public string ActivationCode {
            get {
                return this.activationCodeField;
            }
            set {
                this.activationCodeField = value;
            }
        }
        
        public string WebKey {
            get {
                return this.webKeyField;
            }
            set {
                this.webKeyField = value;
            }
        }
        
        public string CompanyName {
            get {
                return this.companyNameField;
            }
            set {
                this.companyNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1026")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws-app.privivan.example/PRIVIVANActivation/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ApplicationInfo {
        
        private string shortNameField;
        
        private System.Nullable<int> licenseField;
        
        private string webKeyField;
        
        private string versionField;
        
        private string countryIdField;
        
        private string languageIdField;
        
        private string machineKeyField;
        
        private string activationCodeField;
        
        private string productIDField;

        private string paramVersionField;

        public string ShortName {
            get {
                return this.shortNameField;
            }
            set {
                this.shortNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> License {
            get {
                return this.licenseField;
            }
            set {
                this.licenseField = value;
            }
        }
        
        public string WebKey {
            get {
                return this.webKeyField;
            }
            set {
                this.webKeyField = value;
            }
        }
        
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public string CountryId {
            get {
                return this.countryIdField;
            }
            set {
                this.countryIdField = value;
            }
        }
        
        public string LanguageId {
            get {
                return this.languageIdField;
            }
            set {
                this.languageIdField = value;
            }
        }
        
        public string MachineKey {
            get {
                return this.machineKeyField;
            }
            set {
                this.machineKeyField = value;
            }
        }
        
        public string ActivationCode {
            get {
                return this.activationCodeField;
            }
            set {
                this.activationCodeField = value;
            }
        }
        
        public string ProductID {
            get {
                return this.productIDField;
            }
            set {
                this.productIDField = value;
            }
        }
        
        public string ParamVersion {
            get {
                return this.paramVersionField;
            }
            set {
                this.paramVersionField = value;
            }
        }
    }
}
