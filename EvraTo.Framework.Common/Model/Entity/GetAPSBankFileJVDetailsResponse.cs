/*
 * Serializable reply that carries a list of error messages next to a list of voucher detail lines;
 * each list stays null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Entity
{
    [DataContract]
    public class GetAPSBankFileJVDetailsResponse
    {
        [DataMember]
        public List<string> ErrorMessages { get; set; }
        [DataMember]
        public List<EntityVoucherDetailLineRequest> EntityVoucherDetailLines { get; set; }
    }
}
