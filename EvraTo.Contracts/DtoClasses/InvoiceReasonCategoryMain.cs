/*
 * Lists one invoice reason category by id and name; IsActive is a plain bool, so it defaults to
 * false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InvoiceReasonCategoryMain
    {
        [DataMember]
        public string ReasonCategoryId { get; set; }
        [DataMember]
        public string ReasonCategoryName { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}
