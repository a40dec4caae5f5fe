/*
 * Data contract with one company's vessel fixed-asset status. The date and both counts are
 * nullable, so a value the sender omits arrives as null instead of a default.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VesselFixedAssetsResponse
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public DateTime? LastDepreciationDate { get; set; }
        [DataMember]
        public int? UnrecordedAssetsInvoiceCount { get; set; }
        [DataMember]
        public int? UnrecordedAssetsLedgerCount { get; set; }
    }
}
