/*
 * Request for summary PO freight cargo; its order number member is OrderNo, and that is also its
 * serialized name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetSummaryPoFreightCargoRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
    }
}
