/*
 * Describes one document checklist entry on a task. It links checklist, vessel and task ids with a
 * status, a checklist description, free text, and required and deleted flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeManagementOfChange
{
    [DataContract]
    public class OfficeMocTaskDocumentChecklist
    {
        /// <summary>
        /// Status is carried both as ChecklistStatusId and as the readable
        /// ChecklistStatusDescription.
        /// </summary>
        [DataMember]
        public string ChecklistStatusId { get; set; }
        [DataMember]
        public string MtcId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string MtdId { get; set; }
        [DataMember]
        public string MoaIdChecklist { get; set; }
        [DataMember]
        public string ChecklistDescription { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool IsRequired { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ChecklistStatusDescription { get; set; }
    }
}
