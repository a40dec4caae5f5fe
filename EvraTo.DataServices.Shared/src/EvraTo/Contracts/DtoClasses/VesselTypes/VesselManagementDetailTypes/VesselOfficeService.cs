/*
 * Links a vessel to an office by office id and office type id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.VesselTypes.VesselManagementDetailTypes
{
    [DataContract]
    public class VesselOfficeService
    {
        /// <summary>
        /// Typed int rather than bool, so any integer passes through unchanged.
        /// </summary>
        [DataMember]
        public int IsPrimary { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string VesselOfficeTypeId { get; set; }
    }
}
