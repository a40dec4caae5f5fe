/*
 * Carries five text fields that describe a spare part across a service boundary. Each field is a
 * [DataMember], so the serializer writes and reads it under its property name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class DuplicateSpareDetailResponse
    {
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string MappedComponentName { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
    }
}
