using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    [DataContract]
    public class CreateMemoParameter
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public PurchaseOrderStage OrderStage { get; set; }
        [DataMember]
        public string RepliedToMemoId { get; set; }
        [DataMember]
        public bool IsFromOffice { get; set; }
        [DataMember]
        public bool IsReplied { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public Action ParentAction { get; set; }
        [DataMember]
        public RecipientType? RecipientType { get; set; }
        [DataMember]
        public bool IsReturnOfGoods { get; set; }
    }
}
