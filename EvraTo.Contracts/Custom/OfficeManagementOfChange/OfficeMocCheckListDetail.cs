/*
 * Carries one checklist question with its answer, notes and remarks; IsChecked is nullable, so an
 * unanswered item stays null instead of reading as false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeManagementOfChange
{
    [DataContract]
    public class OfficeMocCheckListDetail
    {
        [DataMember]
        public bool? IsChecked { get; set; }
        [DataMember]
        public string MoaId { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string QuestionText { get; set; }
        [DataMember]
        public string McdId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
    }
}
