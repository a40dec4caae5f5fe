/*
 * One generated bank file: its id and reference, the bank template it used, the vessel group, the
 * number of vessels and a management start date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GeneratedBankFileDetailResponse
    {
        [DataMember]
        public string BankFileId { get; set; }
        [DataMember]
        public string BankFileReferance { get; set; }
        [DataMember]
        public string BankTemplateDescription { get; set; }
        [DataMember]
        public string BankTemplateId { get; set; }
        /// <summary>
        /// MgmtStartDate and NoOfVessels are not nullable, so they arrive as DateTime.MinValue and
        /// zero when absent.
        /// </summary>
        [DataMember]
        public DateTime MgmtStartDate { get; set; }
        [DataMember]
        public int NoOfVessels { get; set; }
        [DataMember]
        public string VesselGroupDescription { get; set; }
        [DataMember]
        public string VesselGroupId { get; set; }
    }
}
