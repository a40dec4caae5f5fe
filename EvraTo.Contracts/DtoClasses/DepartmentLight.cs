/*
 * Lightweight department record as a data contract: name, short code, id and flags. IsActive is a
 * bool? while IsAppraiseDepartment, IsValidSuperintendent and IsValidSupernumerary are plain
 * bools. PCNGroup is a nullable short and Sequence a nullable int, so both can be absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class DepartmentLight
    {
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public bool IsAppraiseDepartment { get; set; }
        [DataMember]
        public bool IsValidSuperintendent { get; set; }
        [DataMember]
        public bool IsValidSupernumerary { get; set; }
        [DataMember]
        public short? PCNGroup { get; set; }
        [DataMember]
        public int? Sequence { get; set; }
    }
}
