/*
 * Describes a job by identifier, name, job type short code and description, system area and
 * interval type, plus who deleted it and when. As in RetrieveComponentDetail, DeletedOn is a
 * non-nullable DateTime and reads DateTime.MinValue when unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RetrieveJobDetail
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public DateTime DeletedOn { get; set; }
        [DataMember]
        public string DeletedBy { get; set; }
        /// <summary>
        /// SystemAreaId is declared apart from the SystemArea text. DataContractSerializer orders
        /// members without an Order alphabetically, so where a member sits in the class does not
        /// change the wire form.
        /// </summary>
        [DataMember]
        public string SystemAreaId { get; set; }
    }
}
