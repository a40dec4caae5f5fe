/*
 * A product line as a data contract of string ids, a remark and a nullable requested quantity, so
 * a missing quantity stays null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class ProductResponse
    {
        [DataMember]
        public string EpbRemark { get; set; }
        [DataMember]
        public decimal? EpbReqQty { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string EppId { get; set; }
        [DataMember]
        public string EppIdMain { get; set; }
    }
}
