using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.ProductUpdate
{
    [WebServiceBinding(Name = "ProductUpdateSoap", Namespace = "http://schema.techwriter.example/product/update")]
    [DebuggerStepThrough]
    [GeneratedCode("System.Web.Services", "2.0.50727.42")]
    [DesignerCategory("code")]
    public class ProductUpdate : SoapHttpClientProtocol
    {
        private SendOrPostCallback GetLatestVersionOperationCompleted;
        private SendOrPostCallback GetLatestDownloadOperationCompleted;
        private bool useDefaultCredentialsSetExplicitly;

        public ProductUpdate()
        {
            this.Url = global::Jaltetor.TechWriter.Properties.Settings.Default.TechWriter2007XSE_ProductUpdate_ProductUpdate;
            if (this.IsLocalFileSystemWebService(this.Url))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public new string Url
        {
            get
            {
                return base.Url;
            }
            set
            {
                if (this.IsLocalFileSystemWebService(base.Url)
                    && !this.useDefaultCredentialsSetExplicitly
                    && !this.IsLocalFileSystemWebService(value))
                {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        public new bool UseDefaultCredentials
        {
            get
            {
                return base.UseDefaultCredentials;
            }
            set
            {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public event GetLatestVersionCompletedEventHandler GetLatestVersionCompleted;

        public event GetLatestDownloadCompletedEventHandler GetLatestDownloadCompleted;

        [SoapDocumentMethod("http://schema.techwriter.example/product/update/GetLatestVersion", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GetLatestVersionResponse", Namespace = "http://schema.techwriter.example/product/update")]
        public GetLatestVersionResponseType GetLatestVersion([XmlElement(Namespace = "http://schema.techwriter.example/product/update")] GetLatestVersionRequestType GetLatestVersionRequest)
        {
            object[] results = this.Invoke("GetLatestVersion", new object[] { GetLatestVersionRequest });
            return (GetLatestVersionResponseType)results[0];
        }

        public void GetLatestVersionAsync(GetLatestVersionRequestType GetLatestVersionRequest)
        {
            this.GetLatestVersionAsync(GetLatestVersionRequest, null);
        }

        public void GetLatestVersionAsync(GetLatestVersionRequestType GetLatestVersionRequest, object userState)
        {
            if (this.GetLatestVersionOperationCompleted == null)
            {
                this.GetLatestVersionOperationCompleted = new SendOrPostCallback(this.OnGetLatestVersionOperationCompleted);
            }
            this.InvokeAsync("GetLatestVersion", new object[] { GetLatestVersionRequest }, this.GetLatestVersionOperationCompleted, userState);
        }

        private void OnGetLatestVersionOperationCompleted(object arg)
        {
            if (this.GetLatestVersionCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetLatestVersionCompleted(this, new GetLatestVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [SoapDocumentMethod("http://schema.techwriter.example/product/update/GetLatestDownload", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GetLatestDownloadResponse", Namespace = "http://schema.techwriter.example/product/update")]
        public GetLatestDownloadResponseType GetLatestDownload([XmlElement(Namespace = "http://schema.techwriter.example/product/update")] GetLatestDownloadRequestType GetLatestDownloadRequest)
        {
            object[] results = this.Invoke("GetLatestDownload", new object[] { GetLatestDownloadRequest });
            return (GetLatestDownloadResponseType)results[0];
        }

        public void GetLatestDownloadAsync(GetLatestDownloadRequestType GetLatestDownloadRequest)
        {
            this.GetLatestDownloadAsync(GetLatestDownloadRequest, null);
        }

        public void GetLatestDownloadAsync(GetLatestDownloadRequestType GetLatestDownloadRequest, object userState)
        {
            if (this.GetLatestDownloadOperationCompleted == null)
            {
                this.GetLatestDownloadOperationCompleted = new SendOrPostCallback(this.OnGetLatestDownloadOperationCompleted);
            }
            this.InvokeAsync("GetLatestDownload", new object[] { GetLatestDownloadRequest }, this.GetLatestDownloadOperationCompleted, userState);
        }

        private void OnGetLatestDownloadOperationCompleted(object arg)
        {
            if (this.GetLatestDownloadCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetLatestDownloadCompleted(this, new GetLatestDownloadCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }

        private bool IsLocalFileSystemWebService(string url)
        {
            if ((url == null) || (url == string.Empty))
            {
                return false;
            }
            Uri wsUri = new Uri(url);
            if ((wsUri.Port >= 1024)
                && (string.Compare(wsUri.Host, "localHost", StringComparison.OrdinalIgnoreCase) == 0))
            {
                return true;
            }
            return false;
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://schema.techwriter.example/product/update")]
    [GeneratedCode("System.Xml", "2.0.50727.832")]
    [DebuggerStepThrough]
    public class GetLatestVersionRequestType
    {
        private string getLatestVersionProductCodeField;

        public string GetLatestVersionProductCode
        {
            get { return this.getLatestVersionProductCodeField; }
            set { this.getLatestVersionProductCodeField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.832")]
    [XmlType(Namespace = "http://schema.techwriter.example/product/update")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class GetLatestDownloadResponseType
    {
        private bool getLatestDownloadSuccessfulField;
        private string getLatestDownloadStatusField;
        private string getLatestDownloadUrlField;

        public bool GetLatestDownloadSuccessful
        {
            get { return this.getLatestDownloadSuccessfulField; }
            set { this.getLatestDownloadSuccessfulField = value; }
        }

        public string GetLatestDownloadStatus
        {
            get { return this.getLatestDownloadStatusField; }
            set { this.getLatestDownloadStatusField = value; }
        }

        public string GetLatestDownloadUrl
        {
            get { return this.getLatestDownloadUrlField; }
            set { this.getLatestDownloadUrlField = value; }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.832")]
    [XmlType(Namespace = "http://schema.techwriter.example/product/update")]
    [DebuggerStepThrough]
    public class GetLatestDownloadRequestType
    {
        private string getLatestDownloadProductCodeField;

        public string GetLatestDownloadProductCode
        {
            get { return this.getLatestDownloadProductCodeField; }
            set { this.getLatestDownloadProductCodeField = value; }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://schema.techwriter.example/product/update")]
    [GeneratedCode("System.Xml", "2.0.50727.832")]
    [DebuggerStepThrough]
    public class GetLatestVersionResponseType
    {
        private bool getLatestVersionSuccessfulField;
        private string getLatestVersionStatusField;
        private int getLatestVersionMajorField;
        private int getLatestVersionMinorField;
        private int getLatestVersionBuildField;
        private int getLatestVersionRevisionField;

        public bool GetLatestVersionSuccessful
        {
            get { return this.getLatestVersionSuccessfulField; }
            set { this.getLatestVersionSuccessfulField = value; }
        }

        public string GetLatestVersionStatus
        {
            get { return this.getLatestVersionStatusField; }
            set { this.getLatestVersionStatusField = value; }
        }

        public int GetLatestVersionMajor
        {
            get { return this.getLatestVersionMajorField; }
            set { this.getLatestVersionMajorField = value; }
        }

        public int GetLatestVersionMinor
        {
            get { return this.getLatestVersionMinorField; }
            set { this.getLatestVersionMinorField = value; }
        }

        public int GetLatestVersionBuild
        {
            get { return this.getLatestVersionBuildField; }
            set { this.getLatestVersionBuildField = value; }
        }

        public int GetLatestVersionRevision
        {
            get { return this.getLatestVersionRevisionField; }
            set { this.getLatestVersionRevisionField = value; }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void GetLatestVersionCompletedEventHandler(object sender, GetLatestVersionCompletedEventArgs e);

    [DesignerCategory("code")]
    [GeneratedCode("System.Web.Services", "2.0.50727.42")]
    [DebuggerStepThrough]
    public class GetLatestVersionCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetLatestVersionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public GetLatestVersionResponseType Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (GetLatestVersionResponseType)this.results[0];
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void GetLatestDownloadCompletedEventHandler(object sender, GetLatestDownloadCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.42")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class GetLatestDownloadCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal GetLatestDownloadCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public GetLatestDownloadResponseType Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (GetLatestDownloadResponseType)this.results[0];
            }
        }
    }
}
