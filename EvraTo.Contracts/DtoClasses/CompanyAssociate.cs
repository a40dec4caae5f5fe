/*
 * Data contract linking a company, by CmpId, to an associate company's id and name, with AccId,
 * CurId and CgaId strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CompanyAssociate
    {
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AssociateCompanyId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// Plain bool, so a message without this element deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string AssociateCompanyName { get; set; }
        [DataMember]
        public string CgaId { get; set; }
    }
}
