/*
 * Pairs one CompanyId with an EmailAddressDetails list to save. EmailList may be null, so readers
 * must check it before iterating.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class SaveOcrEmailAddressRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public List<EmailAddressDetails> EmailList { get; set; }
    }
}
