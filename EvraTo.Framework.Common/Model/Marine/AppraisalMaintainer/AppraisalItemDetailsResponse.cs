/*
 * Describes one item of an appraisal question as a data contract. It carries its rating scale's
 * name, description and colour, the section and subsection descriptions, and a training required
 * flag. It also holds the AslId, AidId, AihId and IscId keys and nullable deleted and selected
 * flags. AppraisalItemQuestionsResponse holds a list of these items.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer
{
    [DataContract]
    public class AppraisalItemDetailsResponse
    {
        [DataMember]
        public string AslId { get; set; }
        [DataMember]
        public bool IsTrainingRequired { get; set; }
        [DataMember]
        public string ScaleDescription { get; set; }
        [DataMember]
        public string AidId { get; set; }
        [DataMember]
        public string AihId { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public bool? IsSelected { get; set; }
        [DataMember]
        public string ScaleColor { get; set; }
        [DataMember]
        public string SectionDescription { get; set; }
        [DataMember]
        public string SubSectionDescription { get; set; }
        [DataMember]
        public string ScaleName { get; set; }
        [DataMember]
        public string IscId { get; set; }
    }
}
