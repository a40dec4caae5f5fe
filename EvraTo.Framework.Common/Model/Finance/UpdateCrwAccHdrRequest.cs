/*
 * Carries an OahId and a voucher number, both strings, for one crew account header update.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class UpdateCrwAccHdrRequest
    {
        [DataMember]
        public string OahId { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
    }
}
