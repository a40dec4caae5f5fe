using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class SendMemoToEntitySuppliersRequest
    {
    }
}
