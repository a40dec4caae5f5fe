/*
 * Request for summary PO suppliers, keyed by CoyId and OrderNo; the property names are the
 * serialized member names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetSummaryPoSuppliersRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
    }
}
