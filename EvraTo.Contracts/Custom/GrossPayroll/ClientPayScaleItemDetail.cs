/*
 * Maps a pay scale item to a client through ClientPayScaleMappingId. It carries three-state flags
 * for office approval and on-board requirement, and a plain cancellation flag that reads false
 * when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ClientPayScaleItemDetail
    {
        [DataMember]
        public string ClientIdentifier { get; set; }
        [DataMember]
        public bool? IsOfficeApprovalRequired { get; set; }
        [DataMember]
        public bool? IsRequiredOnBoard { get; set; }
        [DataMember]
        public string PayScaleItemId { get; set; }
        [DataMember]
        public string PayScaleItemName { get; set; }
        [DataMember]
        public string ClientPayScaleMappingId { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
    }
}
