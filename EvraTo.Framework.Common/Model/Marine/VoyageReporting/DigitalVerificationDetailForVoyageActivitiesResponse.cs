/*
 * Carries, for voyage activities, a nullable pending-verification flag and a PosId string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DigitalVerificationDetailForVoyageActivitiesResponse
    {
        /// <summary>
        /// Nullable, so an unsupplied flag stays null instead of reading as false.
        /// </summary>
        [DataMember]
        public bool? IsPendingVerification { get; set; }
        [DataMember]
        public string PosId { get; set; }
    }
}
