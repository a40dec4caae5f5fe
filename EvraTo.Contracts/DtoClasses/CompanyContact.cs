/*
 * Data contract for one contact person at a company: ids, name, job title and department, notes
 * and several contact numbers. The numbers are strings, so formatting such as leading zeros or
 * plus signs is kept as entered.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CompanyContact
    {
        [DataMember]
        public string CompanyContactId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CctId { get; set; }
        [DataMember]
        public string CcoSkype1 { get; set; }
        /// <summary>
        /// Default is a byte rather than a bool, so values other than 0 and 1 fit. IsDeleted below
        /// is a nullable bool, so null, true and false are all possible.
        /// </summary>
        [DataMember]
        public byte Default { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Extension { get; set; }
        [DataMember]
        public string FaxNumber { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public string JobTitle { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string MobileNumber { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string ResidenceContactNumber { get; set; }
        [DataMember]
        public string TelexNumber { get; set; }
    }
}
