/*
 * A serializable response describing a vessel's compliance setup: ids, name, notes, a tonnage flag
 * and two notification values.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class ComplianceVesselDetailResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public bool IsOver500GT { get; set; }
        /// <summary>
        /// This is a long, unlike the string VesselId.
        /// </summary>
        [DataMember]
        public long VesselSetupId { get; set; }
        /// <summary>
        /// Both notification values are nullable ints, so either can be unset.
        /// </summary>
        [DataMember]
        public int? LmsNotification1 { get; set; }
        [DataMember]
        public int? LmsNotification2 { get; set; }
    }
}
