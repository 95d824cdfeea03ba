#pragma warning disable 1591

namespace Jaltetor.TechWriter.CrashReport {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.helpvendor.example/reporting/crash")]
    public class SendRequestType {
        
        private string sendProductCodeField;
        
        private string sendProductNameField;
        
        private string sendProductVersionField;
        
        private string sendUserNameField;
        
        private string sendStackTraceField;
        
        private string sendMessageField;
        
        private string sendSourceField;
        
        private string sendExceptionCategoryField;
        
        public string SendProductCode {
            get {
                return this.sendProductCodeField;
            }
            set {
                this.sendProductCodeField = value;
            }
        }
        
        public string SendProductName {
            get {
                return this.sendProductNameField;
            }
            set {
                this.sendProductNameField = value;
            }
        }
        
        public string SendProductVersion {
            get {
                return this.sendProductVersionField;
            }
            set {
                this.sendProductVersionField = value;
            }
        }
        
        public string SendUserName {
            get {
                return this.sendUserNameField;
            }
            set {
                this.sendUserNameField = value;
            }
        }
        
        public string SendStackTrace {
            get {
                return this.sendStackTraceField;
            }
            set {
                this.sendStackTraceField = value;
            }
        }
        
        public string SendMessage {
            get {
                return this.sendMessageField;
            }
            set {
                this.sendMessageField = value;
            }
        }
        
        public string SendSource {
            get {
                return this.sendSourceField;
            }
            set {
                this.sendSourceField = value;
            }
        }
        
        public string SendExceptionCategory {
            get {
                return this.sendExceptionCategoryField;
            }
            set {
                this.sendExceptionCategoryField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.helpvendor.example/reporting/crash")]
    public class SendResponseType {
        
        private bool sendSuccessfulField;
        
        private string sendStatusField;
        
        private string sendActionField;
        
        public bool SendSuccessful {
            get {
                return this.sendSuccessfulField;
            }
            set {
                this.sendSuccessfulField = value;
            }
        }
        
        public string SendStatus {
            get {
                return this.sendStatusField;
            }
            set {
                this.sendStatusField = value;
            }
        }
        
        public string SendAction {
            get {
                return this.sendActionField;
            }
            set {
                this.sendActionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CrashReportSoap", Namespace="http://schema.helpvendor.example/reporting/crash")]
    public class CrashReport : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback SendOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        public CrashReport() {
            this.Url = global::Jaltetor.TechWriter.Properties.Settings.Default.TechWriter2007XSE_CrashReport_CrashReport;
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
        
        public event SendCompletedEventHandler SendCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schema.helpvendor.example/reporting/crash/Send", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("SendResponse", Namespace="http://schema.helpvendor.example/reporting/crash")]
        public SendResponseType Send([System.Xml.Serialization.XmlElementAttribute(Namespace="http://schema.helpvendor.example/reporting/crash")] SendRequestType SendRequest) {
            object[] results = this.Invoke("Send", new object[] {
                        SendRequest});
            return ((SendResponseType)(results[0]));
        }
        
        public void SendAsync(SendRequestType SendRequest) {
            this.SendAsync(SendRequest, null);
        }
        
        public void SendAsync(SendRequestType SendRequest, object userState) {
            if ((this.SendOperationCompleted == null)) {
                this.SendOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendOperationCompleted);
            }
            this.InvokeAsync("Send", new object[] {
                        SendRequest}, this.SendOperationCompleted, userState);
        }
        
        private void OnSendOperationCompleted(object arg) {
            if ((this.SendCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCompleted(this, new SendCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void SendCompletedEventHandler(object sender, SendCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SendCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal SendCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public SendResponseType Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SendResponseType)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
