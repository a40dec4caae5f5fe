/*
 * Serializable request for a summary over a number of months, for one report type and a list of
 * vessels; Months is 0 when left unset.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Widget
{
    [DataContract]
    public class HazoccLastTwelveMonthSummaryRequest
    {
        [DataMember]
        public int Months { get; set; }
        [DataMember]
        public string ReportTypeId { get; set; }
        [DataMember]
        public List<string> VesselIds { get; set; }
    }
}
