/*
 * One training need raised in an appraisal, with its course, certificate, dates, status and
 * validation display fields, plus a list of AidIds, the key field of AppraisalItemDetail. Every
 * property is a serialized data member named as declared.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class AppraisalTrainingNeeds
    {
        [DataMember]
        public string TndId { get; set; }
        [DataMember]
        public string CourseId { get; set; }
        [DataMember]
        public string TstId { get; set; }
        [DataMember]
        public string CourseName { get; set; }
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public string RaisedBy { get; set; }
        [DataMember]
        public DateTime? RaisedOn { get; set; }
        /// <summary>
        /// EstimatedCloseOut and ActualCloseOut are independent nullable dates; nothing here orders
        /// them or fills one from the other.
        /// </summary>
        [DataMember]
        public DateTime? EstimatedCloseOut { get; set; }
        [DataMember]
        public DateTime? ActualCloseOut { get; set; }
        [DataMember]
        public bool? IsMandatory { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public string TrainingStatus { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public bool? IsAddedByVessel { get; set; }
        [DataMember]
        public int? DocSequence { get; set; }
        /// <summary>
        /// The numeric validation status id travels with its description, short code and color code
        /// as separate values, none of which is looked up from the id here.
        /// </summary>
        [DataMember]
        public int? ValidationStatusId { get; set; }
        [DataMember]
        public string ValidationStatusDescription { get; set; }
        [DataMember]
        public string ValidationStatusShortCode { get; set; }
        [DataMember]
        public string ValidationStatusColorCode { get; set; }
        [DataMember]
        public int? CouDeliveryMode { get; set; }
        [DataMember]
        public string DocId { get; set; }
        [DataMember]
        public string DocumentDescription { get; set; }
        [DataMember]
        public List<string> AidIds { get; set; }
    }
}
