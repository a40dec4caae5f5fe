/*
 * Queries maintenance attributes by one lookup code from the shared vessel enumerations, with a
 * search string, MlaParam2 and MlaId as further strings.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class MaintenanceAttributeRequest
    {
        /// <summary>
        /// Non-nullable enum, so a request that never sets it holds the enum's zero value.
        /// </summary>
        [DataMember]
        public MaintenanceAttributeLookupCode LookupCode { get; set; }
        [DataMember]
        public string SearchParameter { get; set; }
        [DataMember]
        public string MlaParam2 { get; set; }
        [DataMember]
        public string MlaId { get; set; }
    }
}
