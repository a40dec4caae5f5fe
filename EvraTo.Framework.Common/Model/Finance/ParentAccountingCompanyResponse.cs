/*
 * Response pairing an accounting company id and vessel name with a list of shared
 * VesManagementDetail entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ParentAccountingCompanyResponse
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// The list has no initializer, so it is null rather than empty unless the sender fills it.
        /// </summary>
        [DataMember]
        public List<VesManagementDetail> VesselManagements { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
