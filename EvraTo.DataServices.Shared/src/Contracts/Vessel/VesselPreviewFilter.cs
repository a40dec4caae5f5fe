/*
 * Serializable filter for vessel preview searches. It holds free text, a single vessel id, a list
 * of vessel ids, and fleet and office ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselPreviewFilter
    {
        [DataMember]
        public string SearchText { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// VesselIds is not initialised, so it stays null unless a caller sets it.
        /// </summary>
        [DataMember]
        public List<string> VesselIds { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
    }
}
