/*
 * Carries a purchase order's company and number, three decimal balances and a justification as a
 * data contract. Each member is serialized under its property name, so renaming one changes the
 * wire format. An omitted decimal arrives as 0, so a missing balance and a zero balance look the
 * same.
 */
using System.Runtime.Serialization;


namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class ChangeAccrualRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public decimal FreightBalance { get; set; }
        [DataMember]
        public decimal GoodsServiceBalance { get; set; }
        [DataMember]
        public string Justification { get; set; }
        [DataMember]
        public decimal PackagingBalance { get; set; }

    }
}
