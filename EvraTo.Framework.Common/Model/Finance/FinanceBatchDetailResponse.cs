/*
 * Describes one finance batch entry: company, vessel, status and description, plus three accrual
 * print ids for invoices, received orders and not-received orders.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FinanceBatchDetailResponse
    {
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string InvAccrualPrintId { get; set; }
        [DataMember]
        public string ReceivedOrdAccrualPrintId { get; set; }
        [DataMember]
        public string NotReceivedOrdAccrualPrintId { get; set; }
    }
}
