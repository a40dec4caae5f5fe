/*
 * One product category entry holding EppId, name, class code, position, and MakerId and ModelId
 * strings; EntPurchaseBasketMainProductResponse carries a similar set but with a maker name and
 * model text instead of these ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class EntProductCategoryDetail
    {
        [DataMember]
        public string EppId { get; set; }
        [DataMember]
        public string EppName { get; set; }
        [DataMember]
        public string EppClassCode { get; set; }
        [DataMember]
        public string EppPosition { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string ModelId { get; set; }
    }
}
