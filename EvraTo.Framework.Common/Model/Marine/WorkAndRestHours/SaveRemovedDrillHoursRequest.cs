/*
 * Saves the removal of drill hours, carrying the VdhId, VdcId, WrkId, date span, affected work
 * transactions and a Reason string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkAndRestHours
{
    [DataContract]
    public class SaveRemovedDrillHoursRequest
    {
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string VdcId { get; set; }
        [DataMember]
        public string VdhId { get; set; }
        [DataMember]
        public string WrkId { get; set; }
        /// <summary>
        /// Named WorkTransactions, unlike WorkTransactionDetails in RemoveDrillHoursResponse, so
        /// the two lists serialize under different member names.
        /// </summary>
        [DataMember]
        public List<WorkTransactionDetail> WorkTransactions { get; set; }
        [DataMember]
        public string Reason { get; set; }
    }
}
