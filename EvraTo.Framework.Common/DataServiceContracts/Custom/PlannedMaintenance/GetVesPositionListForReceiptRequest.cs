/*
 * Request for vessel positions for a receipt date; ReceiptDate is non-nullable, so when omitted it
 * reads as DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetVesPositionListForReceiptRequest
    {
        [DataMember]
        public DateTime ReceiptDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
