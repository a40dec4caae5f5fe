/*
 * Single Reason string, used as the item type of HobReportCrewDetailsResponse.ValidationComments.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class HobCrewValidationComment
    {
        [DataMember]
        public string Reason { get; set; }
    }
}
