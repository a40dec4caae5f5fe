/*
 * Describes a document attached to work order history: several identifier strings, title, file
 * description, originator, category and cloud file name, with creation and work-done dates. Both
 * dates are nullable, while TransferToOffice is a plain bool that defaults to false.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HMMWorkOrderHistoryDocument
    {
        [DataMember]
        public string DatId { get; set; }

        [DataMember]
        public string VesId { get; set; }

        [DataMember]
        public string DctId { get; set; }

        [DataMember]
        public string SsmId { get; set; }

        [DataMember]
        public string SourceId { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string FileDescription { get; set; }

        [DataMember]
        public string Originator { get; set; }

        [DataMember]
        public bool TransferToOffice { get; set; }

        [DataMember]
        public string EttId { get; set; }

        [DataMember]
        public DateTime? CreatedDate { get; set; }

        [DataMember]
        public string ThbId { get; set; }

        [DataMember]
        public string CategoryName { get; set; }

        /// <summary>
        /// CloudFileName is held apart from Title and FileDescription; the contract does not derive
        /// any one of them from another.
        /// </summary>
        [DataMember]
        public string CloudFileName { get; set; }

        [DataMember]
        public string WorkOrderHistoryId { get; set; }
        [DataMember]
        public DateTime? WorkDoneDate { get; set; }
    }
}
