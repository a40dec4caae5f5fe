/*
 * Filters vouchers by company id, an optional date range, journal type, voucher and status, with
 * two boolean switches that default to false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ConsolidatedGLVoucherRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// FromDate and ToDate are both nullable, so either end of the range may be omitted on its
        /// own.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public bool IsFetchSingleCoy { get; set; }
        [DataMember]
        public bool IsGroupByTranDate { get; set; }
        [DataMember]
        public string JournalType { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string Voucher { get; set; }
        [DataMember]
        public string VoucherStatus { get; set; }
    }
}
