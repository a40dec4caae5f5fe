/*
 * Carries an accounting company id and a vessel id, both plain strings, as a serializable request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class GetVesselManagementDetailRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
