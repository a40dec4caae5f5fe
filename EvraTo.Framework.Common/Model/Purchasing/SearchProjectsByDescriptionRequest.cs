/*
 * Carries a single project description string as the request's only serialized member.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class SearchProjectsByDescriptionRequest
    {
        [DataMember]
        public string ProjectDescription { get; set; }
    }
}
