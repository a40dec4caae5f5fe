/*
 * Data contract for a pay-scale header, holding its identity, start date, template, currency,
 * agreement and contract links, the id lists it applies to, and its item rows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class PayscaleHeaderDetails
    {
        [DataMember]
        public string PayscaleHeaderId { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string CurrecnyId { get; set; }
        /// <summary>
        /// These lists start uninitialised and stay null until a caller assigns them, so check for
        /// null before adding to them.
        /// </summary>
        [DataMember]
        public List<string> NationalityIds { get; set; }
        [DataMember]
        public List<string> WageGroupIds { get; set; }
        [DataMember]
        public string WageAgreementId { get; set; }
        [DataMember]
        public string PayrollContractId { get; set; }
        [DataMember]
        public bool IsPayscaleHeaderActive { get; set; }
        /// <summary>
        /// Holds PayScaleItemDetails rows, a type distinct from PayScaleItemsDetails.
        /// </summary>
        [DataMember]
        public List<PayScaleItemDetails> PayscaleItems { get; set; }
        /// <summary>
        /// This is a plain int that defaults to 0 when unset, while SeniorityBandingRequest carries
        /// seniority type as an enum.
        /// </summary>
        [DataMember]
        public int SeniorityType { get; set; }
        [DataMember]
        public string SeniorityPayPsnId { get; set; }
    }
}
