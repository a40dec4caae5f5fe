/*
 * Returns a single purpose code id as a data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.ShipCoreSetup
{
    [DataContract]
    public class PurposeCodeResponse
    {
        [DataMember]
        public string PurposeCodeId { get; set; }
    }
}
