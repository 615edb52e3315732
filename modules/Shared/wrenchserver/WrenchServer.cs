// Generated-style proxy of the enterprise web service (EnterpriseService.asmx) of the Shared module's web reference "wrenchserver".
// Only what the code uses: the inherited Url, Credentials and UseDefaultCredentials; no service method is called.
namespace Shared.wrenchserver
{
    /// <summary>Proxy of the enterprise service; its address comes from appSettings "WrenchServerUrl" (default on this machine).</summary>
    [System.ComponentModel.DesignerCategory("code")]
    [System.Web.Services.WebServiceBinding(Name = "EnterpriseServiceSoap", Namespace = "http://tempuri.org/")]
    public partial class WrenchServer : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        /// <summary>Creates the proxy with the configured address.</summary>
        public WrenchServer()
        {
            this.Url = System.Configuration.ConfigurationManager.AppSettings["WrenchServerUrl"] ?? "http://127.0.0.1/EnterpriseService.asmx";
        }
    }
}
