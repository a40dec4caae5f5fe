/*
 * Save request for a vessel's HOB crew rows: a VesselCrewDetails list plus the HrpId, HvsId,
 * VesselId and HOBreportStatusId strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.BaseContracts;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class SaveHobReportCrewDetailsRequest
    {
        [DataMember]
        public List<VesselCrewDetails> VesselCrewDetails { get; set; }
        [DataMember]
        public string HOBreportStatusId { get; set; }
        [DataMember]
        public string HrpId { get; set; }
        [DataMember]
        public string HvsId { get; set; }
        /// <summary>
        /// IsConfirmedSave and IsHOBVesselStatusChanged are separate flags, both false unless sent.
        /// VesselCrewDetails is null when absent.
        /// </summary>
        [DataMember]
        public bool IsConfirmedSave { get; set; }
        [DataMember]
        public bool IsHOBVesselStatusChanged { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
