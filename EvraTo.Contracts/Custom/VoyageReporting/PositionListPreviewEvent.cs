/*
 * Preview of one position list event: an optional date, an optional PositionListEventStatus, and a
 * flag marking whether that date is estimated.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.PositionList;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PositionListPreviewEvent
    {
        [DataMember]
        public bool IsEstimatedEventDate { get; set; }
        [DataMember]
        public PositionListEventStatus? Status { get; set; }
        [DataMember]
        public DateTime? EventDate { get; set; }
    }
}
