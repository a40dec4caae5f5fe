/*
 * Response carrying only an ErrorMessage string, which is null when the member is absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewFly2c
{
    [DataContract]
    public class CrewInCompatibilityDetailsResponse
    {
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
