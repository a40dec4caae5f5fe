/*
 * One scale choice under an appraisal question, carrying the question's AihId and an AslId, the
 * same key field AppraisalScaleFactor has.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class AppraisalItemDetail
    {
        [DataMember]
        public string AidId { get; set; }
        [DataMember]
        public string AihId { get; set; }
        [DataMember]
        public string AslId { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        /// <summary>
        /// Null, true and false are three separate states.
        /// </summary>
        [DataMember]
        public bool? IsSelected { get; set; }
        [DataMember]
        public string ScaleDescription { get; set; }
    }
}
