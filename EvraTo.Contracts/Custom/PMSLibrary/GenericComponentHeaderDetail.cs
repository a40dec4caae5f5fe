/*
 * Header view of a library component: its identifiers, names and flags, without any nested task or
 * spare data. HasSpares, HasScheduleTasks and HasChildComponents are only flags. They tell a
 * reader whether related items exist, but this contract carries none of the items themselves.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PMSLibrary
{
    [DataContract]
    public class GenericComponentHeaderDetail
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentCode { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string ModelId { get; set; }
        [DataMember]
        public string DesignerId { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool HasRunningHoursCounter { get; set; }
        /// <summary>
        /// The explorer response names this flag HasRevolutionCounter, while here it is
        /// HasRevolutionsCounter. Any mapping between the two types must use each exact name.
        /// </summary>
        [DataMember]
        public bool HasRevolutionsCounter { get; set; }
        [DataMember]
        public bool HasEventsCounter { get; set; }
        /// <summary>
        /// Plain bool, so a sender that omits it is read as not deleted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool HasSpares { get; set; }
        [DataMember]
        public bool HasScheduleTasks { get; set; }
        [DataMember]
        public bool HasChildComponents { get; set; }
    }
}
