/*
 * Request for a travel summary scoped to one mobilisation cell, a cut-off date and a summary count
 * type.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Crew.Enums;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class TravelDetailsSummaryRequest
    {
        [DataMember]
        public string MobCellId { get; set; }
        /// <summary>
        /// This is not nullable, so an unset value serializes as DateTime.MinValue rather than
        /// null.
        /// </summary>
        [DataMember]
        public DateTime TravelUpToDate { get; set; }
        [DataMember]
        public TravelSummaryCountType TravelStatusType { get; set; }
    }
}
