/*
 * Request contract that names one PMS library job by its PmsLibraryJobId string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HazOcc
{
    [DataContract]
    public class HazoccReportedOnJobRequest
    {
        [DataMember]
        public string PmsLibraryJobId { get; set; }
    }
}
