/*
 * Data contract for one attribute entry of a MOC library record, holding several string keys, a
 * text value and an attribute description. It is carried in MOCLibraryDetail.AttributeDetail, and
 * IsDeleted is a plain bool, so a missing value reads as false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.MOCLibrary
{
    [DataContract]
    public class MOCLibraryAttributeDetailResponse
    {
        [DataMember]
        public string MsaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string MoaId { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public string ReferenceId { get; set; }
        [DataMember]
        public string TextValue { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string AttributeDescription { get; set; }
    }
}
