/*
 * Response contract for one job request: its identifiers, status, linked job and three separate
 * remark texts, plus two nested lists, one of questions and one of PMSJobVesselMappingResponse
 * vessel mappings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.AlertMaintainer;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PMSJobCheckListResponse
    {
        [DataMember]
        public string RequestId { get; set; }
        [DataMember]
        public string RequestType { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string LinkedJobId { get; set; }
        [DataMember]
        public string Lvd_Id { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string ClosureRemarks { get; set; }
        [DataMember]
        public string PmslibraryRemarks { get; set; }
        /// <summary>
        /// Both lists are null unless the producer fills them, so check QuestionList and
        /// VesselMappingList for null before iterating either one.
        /// </summary>
        [DataMember]
        public List<QuestionDetailsResponse> QuestionList { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public List<PMSJobVesselMappingResponse> VesselMappingList { get; set; }
    }
}
