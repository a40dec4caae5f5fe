using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.JSALibrary
{
    [DataContract]
    public class JsaLibraryMaintainerAuditLogResponse
    {
    }
}
