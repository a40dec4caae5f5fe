/*
 * Records one further control measure under a hazard: a RAR number, action and review dates, the
 * further risk text, the updater, JahId, JfmId and the updated site.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JobSafetyAnalysis
{
    [DataContract]
    public class JSAFurtherControlMeasure
    {
        [DataMember]
        public string AdditionalControlRARNumber { get; set; }
        /// <summary>
        /// Not nullable, so an omitted value deserializes as DateTime.MinValue; ReviewDate behaves
        /// the same way.
        /// </summary>
        [DataMember]
        public DateTime ActionDate { get; set; }
        [DataMember]
        public string FurtherRisk { get; set; }
        [DataMember]
        public DateTime ReviewDate { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string JahId { get; set; }
        [DataMember]
        public string JfmId { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
    }
}
