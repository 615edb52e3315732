// Generated-style proxy of the SharePoint Lists web service (Lists.asmx) of the web reference "SPList".
// Only what the code uses: the inherited Url, Credentials and UseDefaultCredentials; no service method is called.
namespace WorkBreakdown.SPList
{
    /// <summary>Proxy of the SharePoint Lists service; its address comes from the setting WorkBreakdown_SPList_Lists.</summary>
    [System.ComponentModel.DesignerCategory("code")]
    [System.Web.Services.WebServiceBinding(Name = "ListsSoap", Namespace = "http://schemas.microsoft.com/sharepoint/soap/")]
    public partial class Lists : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        /// <summary>Creates the proxy with the configured address.</summary>
        public Lists()
        {
            this.Url = global::WorkBreakdown.Properties.Settings.Default.WorkBreakdown_SPList_Lists;
        }
    }
}
