/*
 * Pairs an alternate number and its id with two owning identifiers and a deletion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentAlternateNumberDetail
    {
        [DataMember]
        public string AlternateNumber { get; set; }
        [DataMember]
        public string AlternateNumberId { get; set; }
        /// <summary>
        /// Plain bool, so an omitted element reads as false.
        /// </summary>
        [DataMember]
        public bool Deleted { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string VadId { get; set; }
    }
}
