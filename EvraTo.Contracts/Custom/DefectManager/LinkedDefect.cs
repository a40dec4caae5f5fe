/*
 * Serializable row for a linked defect, holding name, number, status, category, PlannedFor,
 * component, responsibility, damage number, site type, priority, DrqId and two optional dates.
 * Every member except DueDate and DateCompleted is a string, so status, priority and
 * DalIdCocStatus travel as text with no checks in this type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class LinkedDefect
    {
        [DataMember]
        public string DefectName { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
        /// <summary>
        /// Both dates are DateTime? and are null when absent.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string PlannedFor { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string DalIdCocStatus { get; set; }
        [DataMember]
        public DateTime? DateCompleted { get; set; }
        [DataMember]
        public string Responsibility { get; set; }
        [DataMember]
        public string DamageNumber { get; set; }
        [DataMember]
        public string SiteType { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public string DrqId { get; set; }
    }
}
