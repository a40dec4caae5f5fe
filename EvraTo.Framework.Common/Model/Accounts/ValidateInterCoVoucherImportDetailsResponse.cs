/*
 * Returns GeneralLedgerIntercoVoucherDetail rows from Model.Finance together with an IsError flag
 * as a serializable response.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class ValidateInterCoVoucherImportDetailsResponse
    {
        [DataMember]
        public List<GeneralLedgerIntercoVoucherDetail> DetailsList { get; set; }
        [DataMember]
        public bool IsError { get; set; }
    }
}
