/*
 * Data contract for one detail row of a vessel VAT report. The class and each property carry the
 * contract attributes, so DataContractSerializer reads and writes every member listed here.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VesselGLConsVATReportDetailResponse
    {
        [DataMember]
        public string AccountId { get; set; }
        /// <summary>
        /// GltOpen is a nullable int, so a row without it deserializes to null, not 0.
        /// </summary>
        [DataMember]
        public int? GltOpen { get; set; }
        [DataMember]
        public string AccountIdDesc { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// GltAmountBase and GltAmountOrig are stored side by side with CurId. Nothing here derives
        /// one amount from the other.
        /// </summary>
        [DataMember]
        public decimal? GltAmountBase { get; set; }
        [DataMember]
        public decimal? GltAmountOrig { get; set; }
        [DataMember]
        public DateTime? GltDateTran { get; set; }
        [DataMember]
        public string GltId { get; set; }
        [DataMember]
        public string GltPayrunno { get; set; }
        [DataMember]
        public string GltRef { get; set; }
        [DataMember]
        public string GltText { get; set; }
        [DataMember]
        public string GltVoucher { get; set; }
        [DataMember]
        public string JrnDesc { get; set; }
        [DataMember]
        public string JrnShortDesc { get; set; }
        [DataMember]
        public string JrnType { get; set; }
    }
}
