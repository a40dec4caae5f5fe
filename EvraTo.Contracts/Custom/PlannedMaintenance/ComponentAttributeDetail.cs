/*
 * Describes one attribute value on a component: its name, its value as text, its data type in two
 * forms, owning identifiers, a sort position and a deletion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentAttributeDetail
    {
        [DataMember]
        public string MlaIdAttribute { get; set; }
        [DataMember]
        public string AttributeValue { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VlkIdDataType { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string CadId { get; set; }
        [DataMember]
        public string AttributeDataType { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted SortOrder reads as 0 and ties with any explicit zero.
        /// </summary>
        [DataMember]
        public int SortOrder { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
