/*
 * Describes one lookup entry returned for a vessel database attribute, identified by VdaId and
 * LookupCode.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VesselDatabaseMaintainer
{
    [DataContract]
    public class VESDatabaseAttributeLookupResponse
    {
        [DataMember]
        public string VdaId { get; set; }
        [DataMember]
        public string LookupCode { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        /// <summary>
        /// SortOrder is not nullable, so a missing sort position arrives as zero and sorts first in
        /// ascending order.
        /// </summary>
        [DataMember]
        public int SortOrder { get; set; }
    }
}
