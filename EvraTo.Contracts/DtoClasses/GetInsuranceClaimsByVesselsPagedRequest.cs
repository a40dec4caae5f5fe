/*
 * Requests insurance claims between FromDate and ToDate for the given UserMenuItem; both dates are
 * non-nullable, so an unset bound is sent as DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class GetInsuranceClaimsByVesselsPagedRequest
    {
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public UserMenuItem UserMenuItem { get; set; }
    }
}
