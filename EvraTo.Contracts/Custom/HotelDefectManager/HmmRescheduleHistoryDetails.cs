/*
 * Holds one note in a reschedule history: who approved or requested, when, and the note text, with
 * IsRequester as a plain flag defaulting to false.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HmmRescheduleHistoryDetails
    {
        [DataMember]
        public string ApproveOrRequestedBy { get; set; }
        [DataMember]
        public DateTime? ApproveOrRequestedDate { get; set; }
        [DataMember]
        public bool IsRequester { get; set; }
        [DataMember]
        public string NoteText { get; set; }
    }
}
