/*
 * Carries one daughter craft's current assignment as a serializable record: the craft, what it is
 * assigned to, the assignment type and its start. Every property is a [DataMember] with no Name
 * given, so renaming a property also changes its serialized name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class DaughterCraftDetailsResponse
    {
        [DataMember]
        public string CraftId { get; set; }
        [DataMember]
        public string AssignedToId { get; set; }
        [DataMember]
        public string DcmId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string CraftName { get; set; }
        [DataMember]
        public string AssignedToName { get; set; }
        [DataMember]
        public string AssignnemtTypeId { get; set; }
        [DataMember]
        public string AssignmentType { get; set; }
        [DataMember]
        public string VesselType { get; set; }
    }
}
