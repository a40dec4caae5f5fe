/*
 * Pairs MntId with MntName for a memo note type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class MemoNoteTypeResponse
    {
        [DataMember]
        public string MntId { get; set; }
        [DataMember]
        public string MntName { get; set; }
    }
}
