/*
 * Carries one note attached to a budget option, with the note's id, its type as free text and the
 * note body.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetSummaryNotesDetail
    {
        [DataMember]
        public string NoteId { get; set; }
        [DataMember]
        public string BudgetOptionId { get; set; }
        [DataMember]
        public string NoteType { get; set; }
        [DataMember]
        public string Notes { get; set; }
    }
}
