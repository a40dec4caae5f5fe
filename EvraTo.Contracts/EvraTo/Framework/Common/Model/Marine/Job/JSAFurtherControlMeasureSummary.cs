/*
 * Holds two int risk counts, InitialRiskCount and RiskCount, as data members; an unset count reads
 * as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Job
{
    [DataContract]
    public class JSAFurtherControlMeasureSummary
    {
        [DataMember]
        public int InitialRiskCount { get; set; }
        [DataMember]
        public int RiskCount { get; set; }
    }
}
