/*
 * One further control measure on a change record: the extra risk text, an additional control
 * reference number, the updating user and site, and the action and review dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeMoc
{
    [DataContract]
    public class OfficeMOCFurtherControlMeasure
    {
        [DataMember]
        public string MfmId { get; set; }
        [DataMember]
        public string MohId { get; set; }
        [DataMember]
        public string RahId { get; set; }
        [DataMember]
        public string AdditionalControlRARNumber { get; set; }
        [DataMember]
        public string FurtherRisk { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Both dates are non-nullable and hold DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public DateTime ActionDate { get; set; }
        [DataMember]
        public DateTime ReviewDate { get; set; }
    }
}
