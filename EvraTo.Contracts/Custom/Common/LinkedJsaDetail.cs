/*
 * Response contract for one linked item that joins scalar details with two nested lists, permit
 * attributes and linked e-permit details, each serialized through its element type's own contract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class LinkedJsaDetail
    {
        /// <summary>
        /// Both dates are nullable, so an item without a start or end date can be sent as null
        /// instead of DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? EstimatedEndDate { get; set; }
        [DataMember]
        public string JobDetail { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JsaId { get; set; }
        /// <summary>
        /// The lists have no initializer, so they are null unless filled and consumers must check
        /// before iterating.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAAttributeDetail> JsaPermitList { get; set; }
        [DataMember]
        public DateTime? ProposedStartDate { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public string Responsibility { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.VesselEPermit.LinkedEPermitDetailResponse> LinkedEPermits { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string RiskFactorDescription { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        /// <summary>
        /// A plain int kept apart from RiskFactorDescription; an absent value deserializes as 0.
        /// </summary>
        [DataMember]
        public int RiskFactor { get; set; }
    }
}
