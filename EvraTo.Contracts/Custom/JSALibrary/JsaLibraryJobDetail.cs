/*
 * Job library entry with name, reason, detail, state flags, two system areas, a reference number,
 * and nested attribute and task breakdown lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JSALibrary
{
    [DataContract]
    public class JsaLibraryJobDetail
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobReason { get; set; }
        [DataMember]
        public string JobDetail { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public string JobRefNo { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        /// <summary>
        /// The passenger system area is a second id and name pair kept apart from SystemAreaId and
        /// SystemAreaName.
        /// </summary>
        [DataMember]
        public string PassengerSystemAreaId { get; set; }
        [DataMember]
        public string PassengerSystemAreaName { get; set; }
        /// <summary>
        /// Each list can be null or empty, and the serializer keeps that difference.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAAttributeDetail> AttributeList { get; set; }
        [DataMember]
        public List<JSALibraryTaskBreakdownDetail> TaskBreakdownList { get; set; }
    }
}
