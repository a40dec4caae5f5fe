/*
 * One applicable fuel row for a vessel. It pairs a Plk id with its name, description and sort
 * index, and a Vlk id with its lookup code.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class VesselApplicableFuelDetailsResponse
    {
        [DataMember]
        public string PlkId { get; set; }
        [DataMember]
        public string PlkName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VlkId { get; set; }
        [DataMember]
        public string VlkLookupCode { get; set; }
        [DataMember]
        public string PlkDescription { get; set; }
        /// <summary>
        /// PlkSortIndex is nullable, so any ordering by it must place null entries explicitly.
        /// </summary>
        [DataMember]
        public int? PlkSortIndex { get; set; }
    }
}
