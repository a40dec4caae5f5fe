/*
 * Describes one voyage event whose verification submission failed. It repeats the members of
 * DigitalVerificationPendingForSubmissionRes except totalRecordCount and ciiWithCorrection, and
 * adds submission stamps, a failure reason, a dvbId key and a batch range with its own from and to
 * ports. The two types share no base class, so a member added to one is not picked up by the
 * other. Names are camel-case and serialized as written, and nullable members stay null when
 * absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.NodeJs.VoyageReporting
{
    [DataContract]
    public class VerificationSubmissionFailedEventsRes
    {
        [DataMember]
        public string posId { get; set; }
        [DataMember]
        public string vesId { get; set; }
        [DataMember]
        public string vesselName { get; set; }
        [DataMember]
        public string technicalOffice { get; set; }
        [DataMember]
        public string spaId { get; set; }
        [DataMember]
        public string plaId { get; set; }
        [DataMember]
        public DateTime? fromDate { get; set; }
        [DataMember]
        public decimal? totalDistance { get; set; }
        [DataMember]
        public string psfId { get; set; }
        [DataMember]
        public string dvrId { get; set; }
        [DataMember]
        public string ppfId { get; set; }
        [DataMember]
        public DateTime? toDate { get; set; }
        [DataMember]
        public string eventName { get; set; }
        [DataMember]
        public bool isFuelConsumptionVerificationApplicable { get; set; }
        [DataMember]
        public bool isDigitalVerificationApplicable { get; set; }
        [DataMember]
        public bool isSeaPassage { get; set; }
        [DataMember]
        public string activityName { get; set; }
        [DataMember]
        public string fromPortId { get; set; }
        [DataMember]
        public string fromPortName { get; set; }
        [DataMember]
        public string fromPortCountryCode { get; set; }
        /// <summary>
        /// As in the pending row, the from-port flags carry no from prefix, and only the from port
        /// has agent and company mapping flags.
        /// </summary>
        [DataMember]
        public bool portAlertAdded { get; set; }
        [DataMember]
        public bool portServiceMapped { get; set; }
        [DataMember]
        public bool portAgentMapped { get; set; }
        [DataMember]
        public bool companyPortMapped { get; set; }
        [DataMember]
        public string toPortId { get; set; }
        [DataMember]
        public string toPortName { get; set; }
        [DataMember]
        public string toPortCountryCode { get; set; }
        [DataMember]
        public bool toPortAlertAdded { get; set; }
        [DataMember]
        public bool toPortServiceMapped { get; set; }
        /// <summary>
        /// activityStartDate and activityEndDate are independent of fromDate and toDate.
        /// </summary>
        [DataMember]
        public DateTime? activityStartDate { get; set; }
        [DataMember]
        public DateTime? activityEndDate { get; set; }
        [DataMember]
        public string voyId { get; set; }
        [DataMember]
        public string voyNumber { get; set; }
        [DataMember]
        public string chtId { get; set; }
        [DataMember]
        public string viewName { get; set; }
        [DataMember]
        public string fallbackViewName { get; set; }
        [DataMember]
        public string enhancedNoonReportID { get; set; }
        [DataMember]
        public decimal? totalFuelConsumption { get; set; }
        [DataMember]
        public string eventViewName { get; set; }
        [DataMember]
        public string plkIdEventVerificationStatus { get; set; }
        /// <summary>
        /// reopenCount reads 0 when it is not sent.
        /// </summary>
        [DataMember]
        public int reopenCount { get; set; }
        [DataMember]
        public bool vesselAdditionalInfoReceived { get; set; }
        [DataMember]
        public DateTime? verifiedOn { get; set; }
        [DataMember]
        public string crwForeName { get; set; }
        [DataMember]
        public string crwLastName { get; set; }
        [DataMember]
        public string rnkDescription { get; set; }
        [DataMember]
        public string rnkShortCode { get; set; }
        [DataMember]
        public DateTime? approvedOn { get; set; }
        [DataMember]
        public string usrNameApprovedBy { get; set; }
        [DataMember]
        public string roleNameApprovedBy { get; set; }
        [DataMember]
        public string charter { get; set; }
        [DataMember]
        public string chtVessel { get; set; }
        [DataMember]
        public string chtType { get; set; }
        [DataMember]
        public string chtNum { get; set; }
        [DataMember]
        public string chtVoyage { get; set; }
        [DataMember]
        public string activityFromStatus { get; set; }
        [DataMember]
        public string activityToStatus { get; set; }
        [DataMember]
        public string activityTypeId { get; set; }
        /// <summary>
        /// submittedOn, usrNameSubmittedBy and roleNameSubmittedBy describe the submission, and any
        /// of the three may be null.
        /// </summary>
        [DataMember]
        public DateTime? submittedOn { get; set; }
        [DataMember]
        public string usrNameSubmittedBy { get; set; }
        [DataMember]
        public string roleNameSubmittedBy { get; set; }
        /// <summary>
        /// reason is free text, and nothing in this type limits its length or content.
        /// </summary>
        [DataMember]
        public string reason { get; set; }
        [DataMember]
        public string fromPortUNCTAD { get; set; }
        [DataMember]
        public string toPortUNCTAD { get; set; }
        /// <summary>
        /// dvbId and the batch-prefixed members that follow form a second range, separate from
        /// fromDate, toDate and the event's own ports.
        /// </summary>
        [DataMember]
        public string dvbId { get; set; }
        /// <summary>
        /// batchFromDate and batchToDate are nullable, so either end can be missing, and no order
        /// between them is enforced here.
        /// </summary>
        [DataMember]
        public DateTime? batchFromDate { get; set; }
        [DataMember]
        public DateTime? batchToDate { get; set; }
        /// <summary>
        /// Each batch port is given four ways, as id, name, country code and UNCTAD code, and this
        /// type does not check that they match.
        /// </summary>
        [DataMember]
        public string batchFromPortId { get; set; }
        [DataMember]
        public string batchFromPortName { get; set; }
        [DataMember]
        public string batchFromPortCountryCode { get; set; }
        [DataMember]
        public string batchFromPortUNCTAD { get; set; }
        /// <summary>
        /// batchFromPortAlertAdded and batchToPortAlertAdded are plain bools that read false when
        /// absent, unlike the nullable batch dates.
        /// </summary>
        [DataMember]
        public bool batchFromPortAlertAdded { get; set; }
        [DataMember]
        public string batchToPortId { get; set; }
        [DataMember]
        public string batchToPortName { get; set; }
        [DataMember]
        public string batchToPortCountryCode { get; set; }
        [DataMember]
        public string batchToPortUNCTAD { get; set; }
        [DataMember]
        public bool batchToPortAlertAdded { get; set; }
    }
}
