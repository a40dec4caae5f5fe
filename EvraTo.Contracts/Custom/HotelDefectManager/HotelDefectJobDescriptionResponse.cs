/*
 * Returns one job with its description and guideline template, each as an id plus text, the job
 * type as text only, and an IsCritical flag that defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectJobDescriptionResponse
    {
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobDescriptionId { get; set; }
        [DataMember]
        public string JobDescription { get; set; }
        [DataMember]
        public string JobGuidelineTemplateId { get; set; }
        [DataMember]
        public string JobGuidelineTemplateText { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
    }
}
