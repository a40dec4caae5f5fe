/*
 * Serializable request carrying closure comments and a closure date for one finding, identified by
 * finding, inspection and vessel ids.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class SaveInspectionCloseFindingRequest
    {
        [DataMember]
        public string ClosureComments { get; set; }
        /// <summary>
        /// ClosureDate is nullable, so a request can be sent without any date.
        /// </summary>
        [DataMember]
        public DateTime? ClosureDate { get; set; }
        [DataMember]
        public string FindingId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
