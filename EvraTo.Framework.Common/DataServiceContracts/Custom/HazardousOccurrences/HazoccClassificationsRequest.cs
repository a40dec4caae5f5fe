/*
 * Carries only a ReportTypeId string, which selects the classifications to return.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazoccClassificationsRequest
    {
        [DataMember]
        public string ReportTypeId { get; set; }
    }
}
