/*
 * One contribution row per nationality and pay scale item, with its value, formula and a cancelled
 * flag. ContributionValue and PcrIsCancelled are nullable, whereas PayScalePayAttribute is a plain
 * int that defaults to 0 when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ContributionDetailsListResponse
    {
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string PayScaleItemId { get; set; }
        [DataMember]
        public bool? PcrIsCancelled { get; set; }
        [DataMember]
        public decimal? ContributionValue { get; set; }
        [DataMember]
        public string PayScaleItemName { get; set; }
        [DataMember]
        public int PayScalePayAttribute { get; set; }
        [DataMember]
        public string PayScaleFormula { get; set; }
        [DataMember]
        public string NationalityDescription { get; set; }
        [DataMember]
        public string PcrId { get; set; }
    }
}
