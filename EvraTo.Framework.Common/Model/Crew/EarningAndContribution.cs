/*
 * Pairs a pay scale number with an optional decimal value; PayScaleItemDetails holds a list of
 * these pairs.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class EarningAndContribution
    {
        [DataMember]
        public string PayScaleNo { get; set; }
        [DataMember]
        public decimal? PayScaleValue { get; set; }
    }
}
