using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DAL.Custom
{
    [DataContract]
    public class VesselSalesInvoiceTemplateRequest
    {
        [DataMember]
        public string userId { get; set; }
        [DataMember]
        public string vtdId { get; set; }
        [DataMember]
        public byte[] vtlLogo { get; set; }
    }
}
