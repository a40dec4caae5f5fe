/*
 * Request that pairs a UserMenuItem with a date range and an active flag.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class RiskAssessmentRequest
    {
        [DataMember]
        public UserMenuItem Item { get; set; }
        /// <summary>
        /// Both dates are non-nullable, unlike those in RiskAssessmentPreviewRequest, so an unset
        /// date means DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public bool ActiveStatus { get; set; }
    }
}
