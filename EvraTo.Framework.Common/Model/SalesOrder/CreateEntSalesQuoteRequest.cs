using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class CreateEntSalesQuoteRequest
    {
        [DataMember]
        public string EntSalesQuoteRequest { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
