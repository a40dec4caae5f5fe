/*
 * Describes one fund request period row: its reference number, type, currency and fleet, its
 * start, end and generation dates, as-at dates for owners and intervessel, a received percentage
 * and its status.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FundReqPeriodDetails
    {
        [DataMember]
        public string FRTypeID { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public DateTime? FrdEndDate { get; set; }
        [DataMember]
        public DateTime? FrdGeneratedOn { get; set; }
        [DataMember]
        public string FrdRefNumber { get; set; }
        [DataMember]
        public DateTime? FrdStartDate { get; set; }
        /// <summary>
        /// Not nullable, so it reads false when absent.
        /// </summary>
        [DataMember]
        public bool Frd_IsNOI { get; set; }
        [DataMember]
        public string FundReqId { get; set; }
        [DataMember]
        public DateTime? IntervesselAsAtDate { get; set; }
        [DataMember]
        public DateTime? OwnersAsAtDate { get; set; }
        [DataMember]
        public decimal? RecPercent { get; set; }
        /// <summary>
        /// Status travels three ways: an id, a description and a short code. The spelling Staus is
        /// also the serialized member name, so renaming these properties changes the wire contract.
        /// </summary>
        [DataMember]
        public string StausId { get; set; }
        [DataMember]
        public string StausIdDesc { get; set; }
        [DataMember]
        public string StausShortCode { get; set; }
    }
}
