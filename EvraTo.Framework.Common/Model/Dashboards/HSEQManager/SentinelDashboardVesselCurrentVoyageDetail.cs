/*
 * Describes a vessel's current voyage. It holds the activity; the from, to and next ports, each
 * with id, name, CntCode, date and alert flag; and status-and-date pairs for berth, unberth, Eosp
 * and Faop. Every date and alert flag is nullable, so a leg or event with no data carries null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelDashboardVesselCurrentVoyageDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string FromPortId { get; set; }
        [DataMember]
        public string FromPortName { get; set; }
        [DataMember]
        public string FromCntCode { get; set; }
        /// <summary>
        /// Nullable for each port, so each of the three ports can leave its alert state unset
        /// independently.
        /// </summary>
        [DataMember]
        public bool? FromPortIsAlertAdded { get; set; }
        [DataMember]
        public string ToPortId { get; set; }
        [DataMember]
        public string ToPortName { get; set; }
        [DataMember]
        public string ToCntCode { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public bool? ToPortIsAlertAdded { get; set; }
        [DataMember]
        public string NextPortId { get; set; }
        [DataMember]
        public string NextPortName { get; set; }
        [DataMember]
        public string NextCntCode { get; set; }
        [DataMember]
        public DateTime? NextDate { get; set; }
        [DataMember]
        public bool? NextPortIsAlertAdded { get; set; }
        /// <summary>
        /// Each status string below pairs with the nullable date that follows it.
        /// </summary>
        [DataMember]
        public string BerthStatus { get; set; }
        [DataMember]
        public DateTime? BerthDate { get; set; }
        [DataMember]
        public string UnBerthStatus { get; set; }
        [DataMember]
        public DateTime? UnBerthDate { get; set; }
        [DataMember]
        public string EospStatus { get; set; }
        [DataMember]
        public DateTime? EospDate { get; set; }
        [DataMember]
        public string FaopStatus { get; set; }
        [DataMember]
        public DateTime? FaopDate { get; set; }
        /// <summary>
        /// The only plain bool here, so it reads false when not sent.
        /// </summary>
        [DataMember]
        public bool DisplayAdditionalInfo { get; set; }
    }
}
