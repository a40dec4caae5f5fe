/*
 * Carries search criteria for spares to land: a vessel id and string fields for part name, maker
 * reference, plate sheet, drawing position, serial number and location id. Any of them may arrive
 * null, and how each is matched is left to the code that consumes the request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class SearchSpareForLandingRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string LocationId { get; set; }
    }
}
