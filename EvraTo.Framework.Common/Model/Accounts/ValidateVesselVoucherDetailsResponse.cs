/*
 * Returns VesselVoucherDetailLineRequest rows, a nullable BalanceDifference, a CoyCurrency and an
 * IsError flag. The line type resolves from this same namespace, so it needs no extra using.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class ValidateVesselVoucherDetailsResponse
    {
        [DataMember]
        public List<VesselVoucherDetailLineRequest> DetailsList { get; set; }
        [DataMember]
        public decimal? BalanceDifference { get; set; }
        [DataMember]
        public string CoyCurrency { get; set; }
        [DataMember]
        public bool IsError { get; set; }
    }
}
