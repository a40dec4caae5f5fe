using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    /// <summary>
    /// Two free-text strings from the server. Either may be null.
    /// </summary>
    [DataContract]
    public class ManagementServiceResponse
    {
        /// <summary>
        /// Gets or sets Company Name
        /// </summary>
        [DataMember] public string CompanyName { get; set; }
        /// <summary>
        /// Gets or sets Supplier Type
        /// </summary>
        [DataMember] public string ContractSupplierType { get; set; }
    }
}
