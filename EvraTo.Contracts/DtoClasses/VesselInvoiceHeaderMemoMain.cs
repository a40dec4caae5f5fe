/*
 * Describes one memo on a vessel invoice header: a title, a message, the date entered, a replied
 * flag, and the sender, recipient and memo-type references.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class VesselInvoiceHeaderMemoMain
    {
        /// <summary>
        /// FromUser, MemoNoteType and ToUser are empty contracts that serialize with no content.
        /// The string ids VhmFromUserId, MntId and VhmToUserId are the only data this class holds
        /// about those references.
        /// </summary>
        [DataMember]
        public VesselInvoiceHeaderMemoMainTypes.FromUser FromUser { get; set; }
        [DataMember]
        public string InvId { get; set; }
        [DataMember]
        public VesselInvoiceHeaderMemoMainTypes.MemoNoteType MemoNoteType { get; set; }
        [DataMember]
        public string MntId { get; set; }
        [DataMember]
        public VesselInvoiceHeaderMemoMainTypes.ToUser ToUser { get; set; }
        /// <summary>
        /// VhmDateEntered is a non-nullable DateTime, so an unset value is sent as
        /// DateTime.MinValue, not null.
        /// </summary>
        [DataMember]
        public DateTime VhmDateEntered { get; set; }
        [DataMember]
        public string VhmFromUserId { get; set; }
        [DataMember]
        public string VhmId { get; set; }
        [DataMember]
        public string VhmMessage { get; set; }
        [DataMember]
        public bool? VhmReplied { get; set; }
        [DataMember]
        public string VhmTitle { get; set; }
        [DataMember]
        public string VhmToUserId { get; set; }
    }
}
