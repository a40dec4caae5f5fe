/*
 * Search filter for library jobs. Strings left out arrive null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PMSLibrary
{
    [DataContract]
    public class GenericSearchJobRequest
    {
        [DataMember]
        public string CategoryId { get; set; }
        /// <summary>
        /// An int, unlike the bool criticality fields elsewhere. It reads as 0 when omitted, and
        /// this contract gives no meaning to any value.
        /// </summary>
        [DataMember]
        public int IsCritical { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsFulltextSearch { get; set; }
        [DataMember]
        public bool IsCBM { get; set; }
        /// <summary>
        /// Nullable, so the JSA filter can be left unset. IsFulltextSearch and IsCBM, by contrast,
        /// read false when missing.
        /// </summary>
        [DataMember]
        public bool? JsaRequired { get; set; }
    }
}
