/*
 * Returns the landing page's summary list type and one boolean flag as a serializable data
 * contract.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class ProcurementLandingPageResponse
    {
        [DataMember]
        public UserMenuItemType SummaryListType { get; set; }
        [DataMember]
        public bool IsMoreThan50Vessel { get; set; }
    }
}
