/*
 * One part row with its EpiId, name, maker reference, drawing position, mapped component name and
 * a critical flag; RowNumber is a non-nullable int that reads 0 when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class DuplicateEntitySpareDetailResponse
    {
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string MappedComponentName { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public int RowNumber { get; set; }
    }
}
