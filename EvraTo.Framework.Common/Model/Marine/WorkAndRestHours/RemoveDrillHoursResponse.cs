/*
 * Describes one drill entry by its VdhId, VmaId and VdcId, with its title, reference number,
 * category, subcategory, date span and attached work transactions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkAndRestHours
{
    [DataContract]
    public class RemoveDrillHoursResponse
    {
        [DataMember]
        public string VdhId { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string VdcId { get; set; }
        [DataMember]
        public string DrillTitle { get; set; }
        /// <summary>
        /// DrillRefNo is int? here but a string in SaveImportDrillRequest, so moving it between
        /// them needs conversion.
        /// </summary>
        [DataMember]
        public int? DrillRefNo { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string SubCategory { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null when the payload omits it.
        /// </summary>
        [DataMember]
        public List<WorkTransactionDetail> WorkTransactionDetails { get; set; }
    }
}
