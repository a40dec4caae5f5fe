using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class CreateEntityMemoNavigationParameter
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string EIC_ID { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string SupplierOrderId { get; set; }
    }
}
