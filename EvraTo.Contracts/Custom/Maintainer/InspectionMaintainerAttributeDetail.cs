/*
 * One inspection maintainer attribute: id, lookup code, description, name, short code, sort order,
 * button image path and a numeric data type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class InspectionMaintainerAttributeDetail
    {
        [DataMember]
        public string IalId { get; set; }
        [DataMember]
        public string LookupCode { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        /// <summary>
        /// A nullable decimal. LINQ OrderBy places null before any value, so 2, null and 1.5 sort
        /// as null, 1.5, 2.
        /// </summary>
        [DataMember]
        public decimal? SortOrder { get; set; }
        [DataMember]
        public string PathButtonImage { get; set; }
        [DataMember]
        public int? DataType { get; set; }
    }
}
