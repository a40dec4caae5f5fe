/*
 * Flat contract of company contact data: name, address parts, phone, fax, mobile, telex, email and
 * web fields, a note, CntId with its CntDesc text, and CmpId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class MakerDetail
    {
        [DataMember]
        public string CmpPostCode { get; set; }
        [DataMember]
        public string CmpState { get; set; }
        [DataMember]
        public string CmpTown { get; set; }
        [DataMember]
        public string CmpAddr { get; set; }
        [DataMember]
        public string CmpEmail { get; set; }
        [DataMember]
        public string CmpFax { get; set; }
        [DataMember]
        public string CmpMobile { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public string CmpNote { get; set; }
        [DataMember]
        public string CmpTelephone { get; set; }
        [DataMember]
        public string CmpTelex { get; set; }
        [DataMember]
        public string CmpWww { get; set; }
        [DataMember]
        public string CntDesc { get; set; }
        /// <summary>
        /// CmpId and CntId come last in the class, but DataContractSerializer orders members
        /// alphabetically when no Order is set, so declaration order does not affect the wire
        /// format.
        /// </summary>
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CntId { get; set; }
    }
}
