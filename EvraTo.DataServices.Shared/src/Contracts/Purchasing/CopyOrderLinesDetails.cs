/*
 * Pairs one order line identifier with a requested quantity. The quantity is a non-nullable int,
 * so an omitted quantity arrives as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class CopyOrderLinesDetails
    {
        [DataMember]
        public string OrderLineIdentifier { get; set; }
        [DataMember]
        public int QuantityRequested { get; set; }
    }
}
