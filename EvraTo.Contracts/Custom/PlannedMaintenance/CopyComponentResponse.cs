/*
 * Reports, one boolean per part, which parts of a component may be copied. The names mirror the
 * flags of CopyComponentRequest, which uses the same CanCopyOdsContainingDetails name. Child
 * spares and child warranty dates have no flag here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CopyComponentResponse
    {
        [DataMember]
        public bool CanCopySpares { get; set; }
        [DataMember]
        public bool CanCopyParameters { get; set; }
        [DataMember]
        public bool CanCopyMaintenance { get; set; }
        [DataMember]
        public bool CanCopyPurchaseDetails { get; set; }
        [DataMember]
        public bool CanCopyWarrentyDetails { get; set; }
        [DataMember]
        public bool CanCopyChildComponents { get; set; }
        [DataMember]
        public bool CanCopyOdsContainingDetails { get; set; }
    }
}
