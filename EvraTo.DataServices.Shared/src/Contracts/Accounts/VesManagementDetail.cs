using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    /// <summary>
    /// Start and end dates are nullable and set independently. This type does not require the start
    /// to precede the end.
    /// </summary>
    [DataContract]
    public class VesManagementDetail
    {
        /// <summary>
        /// Gets or Sets AccountingCompanyID
        /// </summary>
        [DataMember] public string AccountingCompanyId { get; set; }
        /// <summary>
        /// Gets or Sets ManagementID
        /// </summary>
        [DataMember] public string ManagementId { get; set; }
        /// <summary>
        /// Gets or Sets ManagementTypeDescription
        /// </summary>
        [DataMember] public string ManagementTypeDescription { get; set; }
        /// <summary>
        /// Gets or Sets VesselID
        /// </summary>
        [DataMember] public string VesselId { get; set; }
        /// <summary>
        /// Gets or sets management start date
        /// </summary>
        [DataMember] public Nullable<DateTime> ManagementStartDate { get; set; }
        /// <summary>
        /// Gets or sets management end date
        /// </summary>
        [DataMember] public Nullable<DateTime> ManagementEndDate { get; set; }
    }
}
