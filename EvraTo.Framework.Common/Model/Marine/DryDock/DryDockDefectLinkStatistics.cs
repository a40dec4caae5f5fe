/*
 * Data contract of integer counts per VesselId: closed, open, reported and a total.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DryDock
{
    [DataContract]
    public class DryDockDefectLinkStatistics
    {
        [DataMember]
        public int ClosedCount { get; set; }
        [DataMember]
        public int OpenCount { get; set; }
        [DataMember]
        public int ReportedCount { get; set; }
        /// <summary>
        /// TotalCount is its own member; nothing here computes it from the other three.
        /// </summary>
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
