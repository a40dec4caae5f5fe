/*
 * Carries one job record as a data contract: its id, name, reason and detail text, active and
 * deleted flags, a system area id and description, a passenger system area id and description, a
 * reference string, a risk factor description and two counts. It holds no logic, and a serializer
 * that honors DataContract reads and writes each property marked DataMember.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JSALibrary
{
    [DataContract]
    public class JsaLibraryJobDetailResponse
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobReason { get; set; }
        [DataMember]
        public string JobDetail { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaDescription { get; set; }
        [DataMember]
        public string PassengerSystemAreaId { get; set; }
        [DataMember]
        public string PassengerSystemDescription { get; set; }
        [DataMember]
        public string JobRefNo { get; set; }
        [DataMember]
        public string RiskFactorDescription { get; set; }
        /// <summary>
        /// Plain int, so when the sender omits it the value reads as 0, the same as a real zero;
        /// TaskBreakdownCount behaves the same way.
        /// </summary>
        [DataMember]
        public int RiskCount { get; set; }
        [DataMember]
        public int TaskBreakdownCount { get; set; }
    }
}
