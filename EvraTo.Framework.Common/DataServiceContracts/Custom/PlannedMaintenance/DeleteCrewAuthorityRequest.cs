/*
 * Request carrying CamIds as a list; there is no initializer, so the list stays null until set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class DeleteCrewAuthorityRequest
    {
        [DataMember]
        public List<string> CamIds { get; set; }
    }
}
