/*
 * Carries five strings, an IsExcluded flag and an int ReasonId as a serializable request. The flag
 * and ReasonId are not nullable, so an absent element leaves them false and 0, the same as a sent
 * false or 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class InvoiceExcludeOpexDetailsRequest
    {
        [DataMember]
        public string AccountNo { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public bool IsExcluded { get; set; }
        [DataMember]
        public int ReasonId { get; set; }
        [DataMember]
        public string VoucherId { get; set; }
    }
}
