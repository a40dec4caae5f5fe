/*
 * Request that names crew records to clear by several string ids, an optional sign-off date and a
 * vessel.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class ClearCrewHoursRequest
    {
        [DataMember]
        public string CrewIdTemp { get; set; }
        [DataMember]
        public string WrkId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        /// <summary>
        /// Nullable, so a request with no sign-off date sends nil rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
