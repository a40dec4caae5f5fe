/*
 * One charter history entry, carried as a data contract. It holds fixed per-fuel amounts, speed
 * and rpm, a nullable date range, and a list of CharterConsumptionHistory rows with per-fuel-type
 * values. The fixed fields and the list sit side by side, and nothing here keeps them in step.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class PosCharterHistory
    {
        [DataMember]
        public decimal? HchCargoBoilOff { get; set; }
        [DataMember]
        public decimal? HchDo { get; set; }
        [DataMember]
        public decimal? HchFo { get; set; }
        [DataMember]
        public decimal? HchGo { get; set; }
        [DataMember]
        public decimal? HchLng { get; set; }
        [DataMember]
        public decimal? HchLsfo { get; set; }
        /// <summary>
        /// This list is null unless set, because it has no initializer.
        /// </summary>
        [DataMember]
        public List<CharterConsumptionHistory> FuelConsumptionDetails { get; set; }
        [DataMember]
        public decimal? HchAvgSpeed { get; set; }
        [DataMember]
        public DateTime? HchOrderUpdatedDate { get; set; }
        [DataMember]
        public DateTime? HchOrderUpdatedToDate { get; set; }
        [DataMember]
        public decimal? HchRpm { get; set; }
        [DataMember]
        public string ChtId { get; set; }
        [DataMember]
        public string HchComment { get; set; }
        /// <summary>
        /// HchDeleted is a plain bool, so an unset value means false.
        /// </summary>
        [DataMember]
        public bool HchDeleted { get; set; }
        [DataMember]
        public string HchId { get; set; }
        [DataMember]
        public string PlkId { get; set; }
        [DataMember]
        public string UserDisplayName { get; set; }
    }
}
