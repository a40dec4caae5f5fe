/*
 * Search filters for spares to move on a vessel, by location, location group, part name, drawing
 * position, maker reference and plate sheet.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MoveSpareSearchRequest
    {
        [DataMember]
        public string DrawingPosition { get; set; }
        /// <summary>
        /// IsCritical is an int rather than a bool, so it is 0 when omitted, and its meaning is
        /// left to whatever reads it.
        /// </summary>
        [DataMember]
        public int IsCritical { get; set; }
        [DataMember]
        public string LocationGroupId { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        [DataMember]
        public string MakerReferenceNo { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PlateSheetNo { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
