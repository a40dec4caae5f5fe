/*
 * Describes one company e-mail address with its type id and description, an IsDeleted flag, and
 * created and updated audit fields. The audit dates are nullable, but IsDeleted is not, so an
 * omitted flag reads as false.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class EmailAddressDetails
    {
        [DataMember]
        public string TypeDescription { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string OcrId { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
    }
}
