/*
 * Assigns a user to a vessel management record under a responsibility type, with id strings
 * alongside the nested user and type objects.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselResponsibilityServiceDetails
    {
        [DataMember]
        public string VrsId { get; set; }
        [DataMember]
        public string UsrId { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
        [DataMember]
        public string VrtId { get; set; }
        /// <summary>
        /// Both flags are bool?, so null is a distinct third state from false.
        /// </summary>
        [DataMember]
        public bool? VrsDeleted { get; set; }
        [DataMember]
        public bool? VrsKeyContact { get; set; }
        [DataMember]
        public EvraTo.Contracts.Custom.Accounts.UserDetail UserDetail { get; set; }
        [DataMember]
        public VesselResponsibilityTypeDetails VesselResponsibilityType { get; set; }
    }
}
