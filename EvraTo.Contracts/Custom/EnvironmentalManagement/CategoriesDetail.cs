/*
 * One category lookup entry: an id, description, category name and code, a second code, an IsOther
 * flag and a free-form Parameter1 string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class CategoriesDetail
    {
        [DataMember]
        public string EncId { get; set; }
        [DataMember]
        public string EncDescription { get; set; }
        [DataMember]
        public string EncCategory { get; set; }
        [DataMember]
        public bool IsOther { get; set; }
        [DataMember]
        public string EncCode { get; set; }
        [DataMember]
        public string EntCode { get; set; }
        [DataMember]
        public string Parameter1 { get; set; }
    }
}
