/*
 * Carries a single vetting category identifier as a string, which may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class VettingCategoryDetails
    {
        [DataMember]
        public string CategoryId { get; set; }
    }
}
