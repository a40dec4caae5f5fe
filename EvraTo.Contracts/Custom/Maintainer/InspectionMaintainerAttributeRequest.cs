/*
 * Asks for inspection maintainer attributes by a LookupCode of the shared
 * InspectionMaintainerAttribute type plus a SearchTag string. InspectionMaintainerAttributeDetail
 * carries its LookupCode as a string instead.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class InspectionMaintainerAttributeRequest
    {
        /// <summary>
        /// Not nullable, so an omitted value deserializes as the type's default rather than null.
        /// </summary>
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionMaintainerAttribute LookupCode { get; set; }
        [DataMember]
        public string SearchTag { get; set; }
    }
}
