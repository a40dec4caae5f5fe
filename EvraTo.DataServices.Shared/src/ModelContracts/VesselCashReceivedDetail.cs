/*
 * Pairs an amount with a received date. Both are non-nullable, so omitted values become 0 and
 * DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.ModelContracts
{
    [DataContract]
    public class VesselCashReceivedDetail
    {
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public DateTime ReceivedDate { get; set; }
    }
}
