/*
 * Three optional decimal draft readings: fore, mid and after. Null means no reading was supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PortDraftDetail
    {
        [DataMember]
        public decimal? ForeDraft { get; set; }
        [DataMember]
        public decimal? MidDraft { get; set; }
        [DataMember]
        public decimal? AfterDraft { get; set; }
    }
}
