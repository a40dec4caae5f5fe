using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class VoyageCodeMaintainerResponse
    {
    }
}
