/*
 * One child invoice entry in CreateScheduleRequest, holding a note description and an optional
 * preview invoice date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class CreateScheduleChildInvoiceDetail
    {
        [DataMember]
        public string NoteDescription { get; set; }
        [DataMember]
        public DateTime? PreviewInvoiceDate { get; set; }
    }
}
