/*
 * Primary charter record for a vessel: commencement and expiry dates, then id and name pairs for
 * client, document holding office, energy major and term type. Each pair is kept as two separate
 * strings, so no name is looked up here.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class VesselPrimaryCharterDetailResponse
    {
        /// <summary>
        /// Both dates are nullable, so an open-ended or unset period is represented by null rather
        /// than a sentinel date.
        /// </summary>
        [DataMember]
        public DateTime? CommenceDate { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string PrimaryCharterDetailId { get; set; }
        [DataMember]
        public string TimeCharterClientId { get; set; }
        [DataMember]
        public string TimeCharterClientName { get; set; }
        [DataMember]
        public string TimeCharterDocHoldingOfficeId { get; set; }
        [DataMember]
        public string TimeCharterDocHoldingOfficeName { get; set; }
        [DataMember]
        public string TimeCharterEnergyMajorId { get; set; }
        [DataMember]
        public string TimeCharterEnergyMajorName { get; set; }
        [DataMember]
        public string TimeCharterTermType { get; set; }
        [DataMember]
        public string TimeCharterTermTypeId { get; set; }
    }
}
