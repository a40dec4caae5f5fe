/*
 * Names a company and an existing voucher number, along with a list of dates for new vouchers and
 * a flag and id for an additional document.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CreateEntRecurringJournalsRequest
    {
        [DataMember]
        public string AdditionalDocumentId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string ExistingVoucherNo { get; set; }
        [DataMember]
        public bool IsCopyExistingDoc { get; set; }
        /// <summary>
        /// This class does not filter out duplicate dates in the list or reject an empty one.
        /// </summary>
        [DataMember]
        public List<DateTime> NewVouchersDate { get; set; }
    }
}
