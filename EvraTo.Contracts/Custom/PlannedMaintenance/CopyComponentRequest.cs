/*
 * Requests a copy of the component given by ComponentId under NewComponentName, placed by
 * VesselId, PgrId, ParentPtrId and the parent and child positions. One boolean per part selects
 * what to copy: maintenance, spares, ODS-containing details, parameters, purchase and warranty
 * details, and child components with their spares and warranty dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CopyComponentRequest
    {
        [DataMember]
        public bool CopyMaintenance { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public bool CopySpares { get; set; }
        [DataMember]
        public bool CanCopyOdsContainingDetails { get; set; }
        [DataMember]
        public bool CopyParameters { get; set; }
        [DataMember]
        public bool CopyPurchaseDetails { get; set; }
        [DataMember]
        public bool CopyWarrentyDetails { get; set; }
        /// <summary>
        /// This date is nullable, so a request can leave it unset.
        /// </summary>
        [DataMember]
        public DateTime? LastCompletionDate { get; set; }
        /// <summary>
        /// The three child flags are independent booleans. The contract allows child spares or
        /// warranty dates to be requested with CopyChildComponents left false.
        /// </summary>
        [DataMember]
        public bool CopyChildComponents { get; set; }
        [DataMember]
        public bool CopyChildComponentSpares { get; set; }
        [DataMember]
        public bool CopyChildComponentWarrantyDate { get; set; }
        [DataMember]
        public string NewComponentName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string ParentPtrId { get; set; }
        [DataMember]
        public string ParentComponentPosition { get; set; }
        [DataMember]
        public string ChildComponentPosition { get; set; }
    }
}
