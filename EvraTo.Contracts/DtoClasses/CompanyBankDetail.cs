/*
 * Data contract wrapping one company bank account: a nested BankDetail, plus ids, default and
 * validation markers, deleted and dirty flags, and an untyped Entity.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CompanyBankDetail
    {
        [DataMember]
        public CompanyBankDetailTypes.BankDetail BankDetail { get; set; }
        /// <summary>
        /// Declared as object, so the serializer can write it only when the runtime type is
        /// primitive or registered as a known type; otherwise serialization throws.
        /// </summary>
        [DataMember]
        public object Entity { get; set; }
        [DataMember]
        public string RequestedChanges { get; set; }
        [DataMember]
        public string CmbIdChildBank { get; set; }
        [DataMember]
        public short? CmbValidateStatus { get; set; }
        [DataMember]
        public string CompType { get; set; }
        [DataMember]
        public string CompanyBankDetailId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        /// <summary>
        /// DefaultBank is a byte, not a bool. IsDeleted is nullable while IsDirty is not.
        /// </summary>
        [DataMember]
        public byte DefaultBank { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public bool IsDirty { get; set; }
    }
}
