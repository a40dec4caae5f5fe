/*
 * Data contract holding a report's old and new location strings side by side as two independent
 * values.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ReportMaintainer
{
    [DataContract]
    public class ReportLocationDetails
    {
        [DataMember]
        public string OldShipsureLocation { get; set; }
        [DataMember]
        public string NewShipsureLocation { get; set; }
    }
}
