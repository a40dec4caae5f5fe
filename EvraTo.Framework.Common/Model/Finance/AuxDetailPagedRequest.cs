/*
 * Serializable paged request for auxiliary detail on one account within a company. It holds the
 * auxiliary type, the code type, a from-to date range, a financial start date, a vessel flag and
 * paging settings.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AuxDetailPagedRequest
    {
        [DataMember]
        public Auxiliary AuxType { get; set; }
        [DataMember]
        public AuxCodeType AuxCodeType { get; set; }
        /// <summary>
        /// The DateTime members are non-nullable and read as DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public DateTime DateFrom { get; set; }
        /// <summary>
        /// Null unless assigned, because nothing here fills it in.
        /// </summary>
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime DateTo { get; set; }
        [DataMember]
        public DateTime FinancialStartDate { get; set; }
        [DataMember]
        public bool IsVessel { get; set; }
    }
}
